/*
 * Empty request asking for the currency list; it carries only the request marker interfaces.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Currencies.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCurrenciesRequest : Interfaces.IRequest, Interfaces.IRequestResponse
    {
    }
}
