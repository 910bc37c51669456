/*
 * Lists the quotation comparisons deleted from one project by id, copying the caller's array into
 * a list.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonsDeletedMessage : ProjectScopedMessage
    {
        public QuotationComparisonsDeletedMessage() : base(Guid.Empty)
        {
        }

        public QuotationComparisonsDeletedMessage(Guid projectId, Guid[] comparisonIds) : base(projectId)
        {
            this.ComparisonIds = comparisonIds.ToList();
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> ComparisonIds { get; private set; } = new List<Guid>();
    }
}
