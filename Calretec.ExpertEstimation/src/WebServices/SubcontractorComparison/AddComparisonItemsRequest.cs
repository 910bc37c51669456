using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// A request to add schedule items to a comparison.
    /// </summary>
    /// <seealso cref="IRequest" />
    [DataContract]
    [ProtoContract]
    public sealed class AddComparisonItemsRequest : IRequest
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
        /// Gets or sets the schedule item ids to be added to the comparison.
        /// </summary>
        /// <value>
        /// The schedule item ids.
        /// </value>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public Guid[] ScheduleItemIds { get; set; } = Array.Empty<Guid>();
    }
}
