/*
 * Requests creating a comparison together with its initial items in one call, with a flag for
 * copying self-performed cost estimates.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class AddComparisonWithItemsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public SubcontractorComparisonDto NewComparison { get; set; }

        /// <summary>
        /// Starts as an empty array, so a request built without items carries none rather than
        /// null.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public SubcontractorComparisonCreationItemDto[] NewItems { get; set; } = System.Array.Empty<SubcontractorComparisonCreationItemDto>();

        [ProtoMember(3)]
        [DataMember]
        public bool CopySelfPerformedCostEstimates { get; set; }
    }
}
