/*
 * Serializes one resource node's escalation settings with protobuf-net: the node id, whether the
 * node inherits options, and an array of dated percentage changes held as
 * CashFlowScenarioResourceTypeEscalationOptionSurrogate elements. The implicit operators convert
 * in both directions and return null for a null input. Each array element is mapped through that
 * type's own operators into a new array.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Linq;


namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioResourceNodeEscalationOptionsSurrogate
    {
        [ProtoMember(1)]
        public Guid ResourceNodeId { get; }

        [ProtoMember(2)]
        public bool IsInheritingOptions { get; }

        /// <summary>
        /// Defaults to an empty array, so an instance from the parameterless constructor converts
        /// to an empty domain array.
        /// </summary>
        [ProtoMember(3)]
        public CashFlowScenarioResourceTypeEscalationOptionSurrogate[] EscalationValues { get; } = new CashFlowScenarioResourceTypeEscalationOptionSurrogate[0];

        /// <summary>
        /// The serializer needs this constructor to create instances.
        /// </summary>
        public CashFlowScenarioResourceNodeEscalationOptionsSurrogate()
        {

        }

        public CashFlowScenarioResourceNodeEscalationOptionsSurrogate(Guid resourceNodeId, bool isInheritingOptions, CashFlowScenarioResourceTypeEscalationOptionSurrogate[] escalationValues)
        {
            ResourceNodeId = resourceNodeId;
            IsInheritingOptions = isInheritingOptions;
            EscalationValues = escalationValues;
        }

        /// <summary>
        /// Each element is cast to its domain type first so the implicit operator on the element
        /// surrogate applies.
        /// </summary>
        public static implicit operator CashFlowScenarioResourceNodeEscalationOptionsSurrogate(CashFlowScenarioResourceNodeEscalationOptions value)
        {
            return value == null
                ? null
                : new CashFlowScenarioResourceNodeEscalationOptionsSurrogate(
                    value.ResourceNodeId,
                    value.IsInheritingOptions,
                    value.EscalationValues.Select(i => (CashFlowScenarioResourceTypeEscalationOptionSurrogate) (CashFlowScenarioResourceTypeEscalationOption) i).ToArray());
        }

        public static implicit operator CashFlowScenarioResourceNodeEscalationOptions(CashFlowScenarioResourceNodeEscalationOptionsSurrogate value)
        {
            return value == null
                ? null
                : new CashFlowScenarioResourceNodeEscalationOptions(
                    value.ResourceNodeId,
                    value.IsInheritingOptions,
                    value.EscalationValues.Select(i => (CashFlowScenarioResourceTypeEscalationOption)i).ToArray());
        }
    }

}
