/*
 * Converts an activity's escalation values, two decimal tables keyed by resource Guid, between the
 * domain CashFlowScenarioActivityEscalationValue and this protobuf-net contract. The two implicit
 * operators are the only link between the types. Each maps null to null, and otherwise copies the
 * activity id and passes both tables through ToDictionaryWithCapacity with identity key and value
 * selectors. ProtoMember numbers are wire tags, so changing one makes earlier serialized data land
 * in the wrong property.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioActivityEscalationValueSurrogate
    {
        [ProtoMember(1)]
        public Guid ActivityId { get; }

        [ProtoMember(2)]
        public Dictionary<Guid, decimal> EscalationValueByResourceId { get; }

        [ProtoMember(3)]
        public Dictionary<Guid, decimal> AccruedEscalationValueByResourceId { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. Protocol Buffers writes nothing for an
        /// empty map, so both dictionaries start empty here and stay non-null when the stream holds
        /// no entries.
        /// </summary>
        public CashFlowScenarioActivityEscalationValueSurrogate()
        {
            EscalationValueByResourceId = new Dictionary<Guid, decimal>();
            AccruedEscalationValueByResourceId = new Dictionary<Guid, decimal>();
        }

        public CashFlowScenarioActivityEscalationValueSurrogate(
            Guid activityId,
            Dictionary<Guid, decimal> escalationValueByResourceId,
            Dictionary<Guid, decimal> accruedEscalationValueByResourceId)
        {
            ActivityId = activityId;
            EscalationValueByResourceId = escalationValueByResourceId;
            AccruedEscalationValueByResourceId = accruedEscalationValueByResourceId;
        }

        public static implicit operator CashFlowScenarioActivityEscalationValueSurrogate(
            CashFlowScenarioActivityEscalationValue value)
        {
            return value == null ? null : new CashFlowScenarioActivityEscalationValueSurrogate(
                value.ActivityId,
                value.EscalationValueByResourceId.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                value.AccruedEscalationValueByResourceId.ToDictionaryWithCapacity(i => i.Key, i => i.Value));
        }

        public static implicit operator CashFlowScenarioActivityEscalationValue(
            CashFlowScenarioActivityEscalationValueSurrogate value)
        {
            // Mirrors the operator above, giving the domain constructor the id and both tables in
            // the same argument order.
            return value == null ? null : new CashFlowScenarioActivityEscalationValue(
                value.ActivityId,
                value.EscalationValueByResourceId.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                value.AccruedEscalationValueByResourceId.ToDictionaryWithCapacity(i => i.Key, i => i.Value));
        }
    }
}
