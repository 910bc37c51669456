using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    /// <summary>
    /// Message to trigger when the quoter's rates of subcontractor items have changed; carries the new
    /// rate (null when none) by subcontractor item id.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorItemQuotersRateChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor.
        /// </summary>
        private SubcontractorItemQuotersRateChangedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// The dictionary is kept by reference.
        /// </summary>
        public SubcontractorItemQuotersRateChangedMessage(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, Dictionary<Guid, decimal?> ratesByItemId) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            RatesByItemId = ratesByItemId;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        [DataMember]
        [ProtoMember(3)]
        public Dictionary<Guid, decimal?> RatesByItemId { get; private set; } = new Dictionary<Guid, decimal?>();
    }
}
