/*
 * Request for the licence agreement text; it has no members and only implements the request marker
 * interfaces.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CurrentServerDetails.Query
{
    [ProtoContract]
    [DataContract]
    public class GetLicenceAgreementRequest : Interfaces.IRequest, Interfaces.IRequestResponse
    {
        /* Intentionally empty */
    }
}
