/*
 * Request with no fields: its type alone asks for the current global define version.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCurrentVersionRequest : IRequest, IRequestResponse
    {
    }
}
