/*
 * Records how a cash flow scenario allocates a code set's escalation: the code set id, the
 * allocation type and, optionally, the code that receives it; protobuf serializes it through a
 * surrogate type.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// ValueObject that holds how escalation of a Code Set is allocated in a Cash Flow Scenario.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioCodeSetEscalationOptionsSurrogate))]
    public class CashFlowScenarioCodeSetEscalationOptions : IGetPersisted, ICashFlowScenarioCodeSetEscalationOptions
    {
        public CashFlowScenarioCodeSetEscalationOptions()
        {
             
        }

        public CashFlowScenarioCodeSetEscalationOptions(Guid codeSetId, CodeSetEscalationAllocationType escalationAllocationType, Guid? allocatedToCodeId)
        {
            CodeSetId = codeSetId;
            AllocatedCodeId = allocatedToCodeId;
            
            // A request to assign escalation to a specific code with no code id (null or empty, as
            // IsNullOrEmpty judges it) falls back to NotIncluded, while AllocatedCodeId still
            // keeps the value passed.
            EscalationAllocationType = escalationAllocationType == CodeSetEscalationAllocationType.AssignEscalationToSpecificCode && allocatedToCodeId.IsNullOrEmpty()
                ? CodeSetEscalationAllocationType.NotIncluded
                : escalationAllocationType;
        }

        public Guid CodeSetId { get; }
        public CodeSetEscalationAllocationType EscalationAllocationType { get; }
        public Guid? AllocatedCodeId { get; }
    }
}
