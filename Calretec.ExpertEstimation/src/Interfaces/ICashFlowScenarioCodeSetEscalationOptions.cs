/*
 * Escalation setting for one code set: its allocation type and an optional code it is allocated
 * to.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICashFlowScenarioCodeSetEscalationOptions
    {
        Guid CodeSetId { get; }
        CodeSetEscalationAllocationType EscalationAllocationType { get; }
        Guid? AllocatedCodeId { get; }
    }
}
