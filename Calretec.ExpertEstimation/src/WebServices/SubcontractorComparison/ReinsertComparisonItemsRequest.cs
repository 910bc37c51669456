using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// A request for re-inserting subcontractor comparison items.
    /// </summary>
    /// <seealso cref="IRequest" />
    [DataContract]
    [ProtoContract]
    public sealed class ReinsertComparisonItemsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the subcontractor comparison identifier.
        /// </summary>
        /// <value>
        /// The subcontractor comparison identifier.
        /// </value>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; set; }

        /// <summary>
        /// Gets or sets the subcontractor comparison items.
        /// </summary>
        /// <value>
        /// The subcontractor comparison items.
        /// </value>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public SubcontractorComparisonItemReinsertDto[] SubcontractorComparisonItems { get; set; } = Array.Empty<SubcontractorComparisonItemReinsertDto>();
    }
}
