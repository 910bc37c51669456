/*
 * Parameterless request for the configuration portal base URL; the marker interfaces are its only
 * content.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CurrentServerDetails.Query
{
    [ProtoContract]
    [DataContract]
    public class GetConfigurationPortalBaseURLRequest : Interfaces.IRequest, Interfaces.IRequestResponse
    {
     
    }
}
