/*
 * Sends item dtos for one comparison, using the same creation-item type as
 * AddComparisonWithItemsRequest, with a flag to copy self-performed cost estimates.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class UpdateComparisonItemsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        /// <summary>
        /// Empty by default, so a request built without items carries an empty array.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public SubcontractorComparisonCreationItemDto[] ComparisonItems { get; set; } = System.Array.Empty<SubcontractorComparisonCreationItemDto>();

        [ProtoMember(3)]
        [DataMember]
        public bool CopySelfPerformedCostEstimates { get; set; }
    }
}
