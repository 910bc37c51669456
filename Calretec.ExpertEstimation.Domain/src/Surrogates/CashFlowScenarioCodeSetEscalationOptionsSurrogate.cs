/*
 * Carries one code set's escalation allocation settings through protobuf-net as a flat contract.
 * It converts to and from the domain CashFlowScenarioCodeSetEscalationOptions with implicit
 * operators that map null to null in both directions. The domain AllocatedCodeId value travels in
 * AllocatedToCodeId.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;


namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioCodeSetEscalationOptionsSurrogate
    {
        /// <summary>
        /// Tags 1 to 3 fix the wire layout, and changing a number stops data written with the old
        /// number from reading back into this property.
        /// </summary>
        [ProtoMember(1)]
        public Guid CodeSetId { get; }

        [ProtoMember(2)]
        public CodeSetEscalationAllocationType EscalationAllocationType { get; }

        /// <summary>
        /// Nullable, and a null value passes through unchanged in both conversions.
        /// </summary>
        [ProtoMember(3)]
        public Guid? AllocatedToCodeId { get; }

        /// <summary>
        /// Parameterless constructor the serializer uses to create an instance before filling its
        /// members.
        /// </summary>
        public CashFlowScenarioCodeSetEscalationOptionsSurrogate()
        {

        }

        public CashFlowScenarioCodeSetEscalationOptionsSurrogate(
            Guid codeSetId, 
            CodeSetEscalationAllocationType escalationAllocationType,
            Guid? allocatedToCodeId)
        {
            CodeSetId = codeSetId;
            EscalationAllocationType = escalationAllocationType;
            AllocatedToCodeId = allocatedToCodeId;
        }

        public static implicit operator CashFlowScenarioCodeSetEscalationOptionsSurrogate(CashFlowScenarioCodeSetEscalationOptions value)
        {
            return value == null
                ? null
                : new CashFlowScenarioCodeSetEscalationOptionsSurrogate(
                    value.CodeSetId, 
                    value.EscalationAllocationType, 
                    value.AllocatedCodeId);
        }

        public static implicit operator CashFlowScenarioCodeSetEscalationOptions(CashFlowScenarioCodeSetEscalationOptionsSurrogate value)
        {
            return value == null
                ? null
                : new CashFlowScenarioCodeSetEscalationOptions(
                    value.CodeSetId,
                    value.EscalationAllocationType,
                    value.AllocatedToCodeId);
        }
    }

}
