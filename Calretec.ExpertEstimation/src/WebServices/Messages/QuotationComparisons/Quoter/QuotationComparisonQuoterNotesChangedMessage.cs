/*
 * Reports changed quoter notes in one quotation comparison as a map from id to note text, shaped
 * like QuotationComparisonQuoterNameChangedMessage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoterNotesChangedMessage : ProjectScopedMessage
    {
        public QuotationComparisonQuoterNotesChangedMessage() : base(Guid.Empty)
        {
            // Empty by default on the parameterless path; the three-argument constructor stores
            // its dictionary by reference, so null passes through.
            this.UpdatedQuoterNoteById = new Dictionary<Guid, string>();
        }

        public QuotationComparisonQuoterNotesChangedMessage(
            Guid projectId, 
            Guid quotationComparisonId,
            Dictionary<Guid, string> updatedQuoterNoteById)
            : base(projectId)
        {
            this.QuotationComparisonId = quotationComparisonId;
            this.UpdatedQuoterNoteById = updatedQuoterNoteById;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, string> UpdatedQuoterNoteById { get; set; }
    }
}
