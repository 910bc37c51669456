/*
 * Holds a scenario's escalation settings for protobuf-net: two flags plus arrays of
 * per-resource-node and per-code-set options, each element a surrogate of its own. The implicit
 * operators convert in both directions element by element, build new arrays with ToArray, and
 * return null for a null input.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using ProtoBuf;
using System.Linq;


namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioEscalationOptionsSurrogate
    {
        [ProtoMember(1)]
        public bool IsEscalationEnabled { get; }

        /// <summary>
        /// Starts as an empty array, as CodeSetEscalationOptions does, so an instance made by the
        /// parameterless constructor has no null collection to pass to Select.
        /// </summary>
        [ProtoMember(2)]
        public CashFlowScenarioResourceNodeEscalationOptionsSurrogate[] ResourceNodeEscalationOptions { get; } = new CashFlowScenarioResourceNodeEscalationOptionsSurrogate[0];

        [ProtoMember(3)]
        public bool IsEscalationIncludedInSellValues { get; }

        [ProtoMember(4)]
        public CashFlowScenarioCodeSetEscalationOptionsSurrogate[] CodeSetEscalationOptions { get; } = new CashFlowScenarioCodeSetEscalationOptionsSurrogate[0];

        public CashFlowScenarioEscalationOptionsSurrogate()
        {
            
        }

        /// <summary>
        /// Both flags come first in the parameter list, while in tag order
        /// IsEscalationIncludedInSellValues is tag 3, after the node array, so arguments must
        /// follow this signature and not the tag numbers.
        /// </summary>
        public CashFlowScenarioEscalationOptionsSurrogate(
            bool isEscalationEnabled,
            bool isEscalationIncludedInSellValues,
            CashFlowScenarioResourceNodeEscalationOptionsSurrogate[] resourceNodeEscalationOptions,
            CashFlowScenarioCodeSetEscalationOptionsSurrogate[] codeSetEscalationOptions)
        {
            IsEscalationEnabled = isEscalationEnabled;
            IsEscalationIncludedInSellValues = isEscalationIncludedInSellValues;
            ResourceNodeEscalationOptions = resourceNodeEscalationOptions;
            CodeSetEscalationOptions = codeSetEscalationOptions;
        }

        public static implicit operator CashFlowScenarioEscalationOptionsSurrogate(CashFlowScenarioEscalationOptions value)
        {
            // Each domain element is cast to its domain type first so the implicit operator
            // declared on the surrogate class applies, and a null element becomes a null entry in
            // the new array.
            return value == null
                ? null
                : new CashFlowScenarioEscalationOptionsSurrogate(
                    value.IsEscalationEnabled, 
                    value.IsEscalationIncludedInSellValues, 
                    value.ResourceNodeEscalationOptions.Select(i => (CashFlowScenarioResourceNodeEscalationOptionsSurrogate) (CashFlowScenarioResourceNodeEscalationOptions) i).ToArray(),
                    value.CodeSetEscalationOptions.Select(i => (CashFlowScenarioCodeSetEscalationOptionsSurrogate)(CashFlowScenarioCodeSetEscalationOptions)i).ToArray()
                    );
        }

        public static implicit operator CashFlowScenarioEscalationOptions(CashFlowScenarioEscalationOptionsSurrogate value)
        {
            // Surrogate elements need only one cast, which calls the surrogate-to-domain operator,
            // and an empty array yields an empty domain array.
            return value == null
                ? null
                : new CashFlowScenarioEscalationOptions(
                    value.IsEscalationEnabled,
                    value.IsEscalationIncludedInSellValues,
                    value.ResourceNodeEscalationOptions.Select(i => (CashFlowScenarioResourceNodeEscalationOptions)i).ToArray(),
                    value.CodeSetEscalationOptions.Select(i => (CashFlowScenarioCodeSetEscalationOptions)i).ToArray()
                    );
        }
    }

}
