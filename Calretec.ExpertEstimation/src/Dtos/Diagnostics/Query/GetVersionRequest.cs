/*
 * Request for the version; it has no fields and exists only as a typed message.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Diagnostics.Query
{
    [ProtoContract]
    [DataContract]
    public class GetVersionRequest : Interfaces.IRequest, Interfaces.IRequestResponse
    {
        /* Intentionally empty */
    }
}
