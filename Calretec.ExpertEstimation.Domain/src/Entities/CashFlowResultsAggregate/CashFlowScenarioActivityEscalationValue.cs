/*
 * Holds one activity's escalation amounts in a cash flow result, kept per resource id in two
 * decimal maps, one for escalation and one for accrued escalation; protobuf serializes it through
 * a surrogate type.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate {
    [ProtoContract(Surrogate = typeof(CashFlowScenarioActivityEscalationValueSurrogate))]
    public class CashFlowScenarioActivityEscalationValue : ICashFlowScenarioActivityEscalationValue, IGetPersisted {
        /// <summary>
        /// Sets an empty activity id and two empty maps, so neither map is null after this
        /// constructor.
        /// </summary>
        public CashFlowScenarioActivityEscalationValue() {
            ActivityId = Guid.Empty;
            EscalationValueByResourceId = new Dictionary<Guid, decimal>();
            AccruedEscalationValueByResourceId = new Dictionary<Guid, decimal>();
        }

        public CashFlowScenarioActivityEscalationValue(Guid activityId) {
            ActivityId = activityId;
            EscalationValueByResourceId = new Dictionary<Guid, decimal>();
            AccruedEscalationValueByResourceId = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// Both maps are stored as passed, not copied, so later changes made by the caller show up
        /// here, and a null argument leaves that property null.
        /// </summary>
        public CashFlowScenarioActivityEscalationValue(Guid activityId, IDictionary<Guid, decimal> escalationValueByResourceId, IDictionary<Guid, decimal> accruedEscalationValueByResourceId) {
            ActivityId = activityId;
            EscalationValueByResourceId = escalationValueByResourceId;
            AccruedEscalationValueByResourceId = accruedEscalationValueByResourceId;
        }

        public Guid ActivityId { get; }
        public IDictionary<Guid, decimal> EscalationValueByResourceId { get; }
        public IDictionary<Guid, decimal> AccruedEscalationValueByResourceId { get; }
    }
}
