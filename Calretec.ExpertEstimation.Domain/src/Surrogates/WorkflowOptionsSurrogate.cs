/*
 * Carries two read-only workflow flags as a protobuf contract and converts them to and from
 * WorkflowOptions through implicit operators, mapping null to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class WorkflowOptionsSurrogate
    {
        /// <summary>
        /// Tags 1 and 2 fix where each flag sits in stored data, so their numbers must not change.
        /// </summary>
        [ProtoMember(1)]
        public bool CheckCostEstimatesAreReadOnly { get; }

        [ProtoMember(2)]
        public bool FinishedCostEstimtaesAreReadOnly { get; }

        /// <summary>
        /// With no arguments, both flags start false.
        /// </summary>
        public WorkflowOptionsSurrogate() { }

        public WorkflowOptionsSurrogate(bool checkCostEstimatesAreReadOnly, bool finishedCostEstimtaesAreReadOnly)
        {
            CheckCostEstimatesAreReadOnly = checkCostEstimatesAreReadOnly;
            FinishedCostEstimtaesAreReadOnly = finishedCostEstimtaesAreReadOnly;
        }

        /// <summary>
        /// The arguments are positional, so swapping them would swap the two flags.
        /// </summary>
        public static implicit operator WorkflowOptionsSurrogate(WorkflowOptions value) =>
            value == null ?
                null :
                new WorkflowOptionsSurrogate(value.CheckCostEstimatesAreReadOnly,
                    value.FinishedCostEstimtaesAreReadOnly);

        public static implicit operator WorkflowOptions(WorkflowOptionsSurrogate value) =>
            value == null
                ? null
                : new WorkflowOptions(value.CheckCostEstimatesAreReadOnly,
                    value.FinishedCostEstimtaesAreReadOnly);
    }
}
