/*
 * Holds a scenario's escalation settings: two flags plus arrays of options per resource node and
 * per code set, where the constructors turn null arrays into empty ones. AreSame compares two
 * option sets by value. It uses the nested NodeComparer for node entries and tuples of fields for
 * code set entries, which lets CashFlowScenarioOptions.SetEscalationOptions tell whether new
 * options really differ.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// Escalation settings of a cash flow scenario; a new instance has escalation switched off
    /// and no node or code set options.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioEscalationOptionsSurrogate))]
    public class CashFlowScenarioEscalationOptions : ICashFlowScenarioEscalationOptions, IGetPersisted
    {
        /// <summary>
        /// Both flags start false and both arrays start empty.
        /// </summary>
        public CashFlowScenarioEscalationOptions()
        {
            ResourceNodeEscalationOptions = Array.Empty<ICashFlowScenarioResourceNodeEscalationOptions>();
            CodeSetEscalationOptions = Array.Empty<ICashFlowScenarioCodeSetEscalationOptions>();
        }

        public CashFlowScenarioEscalationOptions(bool isEscalationEnabled, bool isEscalationIncludedInSellValues,
            CashFlowScenarioResourceNodeEscalationOptions[] resourceNodeEscalationOptions,
            CashFlowScenarioCodeSetEscalationOptions[] codeSetEscalationOptions)
        {
            IsEscalationEnabled = isEscalationEnabled;
            IsEscalationIncludedInSellValues = isEscalationIncludedInSellValues;
            // Cast and ToArray build new interface arrays, so later changes to the arrays passed
            // in do not affect this instance.
            ResourceNodeEscalationOptions = resourceNodeEscalationOptions?.Cast<ICashFlowScenarioResourceNodeEscalationOptions>().ToArray()
                                            ?? Array.Empty<ICashFlowScenarioResourceNodeEscalationOptions>();
            CodeSetEscalationOptions = codeSetEscalationOptions?.Cast<ICashFlowScenarioCodeSetEscalationOptions>().ToArray()
                                       ?? Array.Empty<ICashFlowScenarioCodeSetEscalationOptions>();
        }

        public bool IsEscalationEnabled { get; }
        public bool IsEscalationIncludedInSellValues { get; }
        public ICashFlowScenarioResourceNodeEscalationOptions[] ResourceNodeEscalationOptions { get; }
        public ICashFlowScenarioCodeSetEscalationOptions[] CodeSetEscalationOptions { get; }

        /// <summary>
        /// True when both hold the same flags, node options (in order, with the same steps) and
        /// code set options.
        /// </summary>
        public static bool AreSame(ICashFlowScenarioEscalationOptions a, ICashFlowScenarioEscalationOptions b)
        {
            // The same reference, including both null, counts as the same.
            if (ReferenceEquals(a, b)) return true;
            // Only one side is null here, so the two differ.
            if (a == null || b == null) return false;

            // Order matters: node options [A, B] and [B, A] are not the same. Null arrays count as
            // empty, so a null array equals an empty one. Code set entries are compared only on
            // their set id, allocation type and allocated code id.
            return a.IsEscalationEnabled == b.IsEscalationEnabled
                   && a.IsEscalationIncludedInSellValues == b.IsEscalationIncludedInSellValues
                   && (a.ResourceNodeEscalationOptions ?? Array.Empty<ICashFlowScenarioResourceNodeEscalationOptions>())
                       .SequenceEqual(b.ResourceNodeEscalationOptions ?? Array.Empty<ICashFlowScenarioResourceNodeEscalationOptions>(), NodeComparer.Instance)
                   && (a.CodeSetEscalationOptions ?? Array.Empty<ICashFlowScenarioCodeSetEscalationOptions>())
                       .Select(c => (c.CodeSetId, c.EscalationAllocationType, c.AllocatedCodeId))
                       .SequenceEqual((b.CodeSetEscalationOptions ?? Array.Empty<ICashFlowScenarioCodeSetEscalationOptions>())
                           .Select(c => (c.CodeSetId, c.EscalationAllocationType, c.AllocatedCodeId)));
        }

        /// <summary>
        /// Compares node options by value; SequenceEqual calls only Equals.
        /// </summary>
        private sealed class NodeComparer : System.Collections.Generic.IEqualityComparer<ICashFlowScenarioResourceNodeEscalationOptions>
        {
            public static readonly NodeComparer Instance = new NodeComparer();

            public bool Equals(ICashFlowScenarioResourceNodeEscalationOptions x, ICashFlowScenarioResourceNodeEscalationOptions y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;

                // Escalation values are compared in order on date, percent change and comment; a
                // null list of values equals an empty one.
                return x.ResourceNodeId == y.ResourceNodeId
                       && x.IsInheritingOptions == y.IsInheritingOptions
                       && (x.EscalationValues ?? Array.Empty<ICashFlowScenarioResourceTypeEscalationOption>())
                           .Select(v => (v.Date, v.PercentChange, v.Comment))
                           .SequenceEqual((y.EscalationValues ?? Array.Empty<ICashFlowScenarioResourceTypeEscalationOption>())
                               .Select(v => (v.Date, v.PercentChange, v.Comment)));
            }

            /// <summary>
            /// Hashes only the node id, which fits Equals because nodes that are equal share an id;
            /// null hashes to 0.
            /// </summary>
            public int GetHashCode(ICashFlowScenarioResourceNodeEscalationOptions obj) => obj?.ResourceNodeId.GetHashCode() ?? 0;
        }
    }
}
