/*
 * Carries formula changes for overhead cost schedule items in two parallel dictionaries keyed by
 * item id. One holds the formula text and the other whether the formula is a summation formula.
 * The optional client id goes to ClientId.
 */
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemFormulasChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemFormulasChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemFormulasChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> FormulaByItemId { get; set; } = new Dictionary<Guid, string>();

        /// <summary>
        /// Nothing ties these keys to those of FormulaByItemId, so the two maps need not hold the
        /// same items.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, bool> IsSummationFormulaByItemId { get; set; } = new Dictionary<Guid, bool>();
    }
}
