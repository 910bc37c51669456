using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// A request to remove subcontractor comparison items from a comparison.
    /// </summary>
    /// <seealso cref="IRequest" />
    [DataContract]
    [ProtoContract]
    public sealed class RemoveComparisonItemsRequest : IRequest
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
        /// Gets or sets the subcontractor comparison item ids.
        /// </summary>
        /// <value>
        /// The subcontractor comparison item ids.
        /// </value>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public Guid[] SubcontractorComparisonItemIds { get; set; } = Array.Empty<Guid>();
    }
}
