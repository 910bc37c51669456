/*
 * Empty request for the project currencies; it holds no parameters beyond its marker interfaces.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Currencies.Query
{
    [ProtoContract]
    [DataContract]
    public class GetProjectCurrenciesRequest : Interfaces.IRequest, Interfaces.IRequestResponse
    {
    }
}
