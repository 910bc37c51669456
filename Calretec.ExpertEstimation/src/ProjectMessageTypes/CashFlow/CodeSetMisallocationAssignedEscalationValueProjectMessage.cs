/*
 * Represents a warning-level cash flow message about a code set misallocation with an assigned
 * escalation value. It records the code set name, the code name, and the cash flow scenario's name
 * and id. Json.NET fills these through the protected constructor, and CloneProjectMessage passes
 * the four fields to another constructor.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
	[ProjectMessageHeader(ProjectMessageHeading.CashFlow)]
    public partial class CodeSetMisallocationAssignedEscalationValueProjectMessage : ProjectMessage
	{
		/// <summary>
		/// The four fields are readonly; after the parameterless constructor the names are null and
		/// the id is Guid.Empty.
		/// </summary>
		public readonly string CodeSetName;
		public readonly string CodeName;
		public readonly string CashFlowScenarioName;
		public readonly Guid CashFlowScenarioId;

		public CodeSetMisallocationAssignedEscalationValueProjectMessage()
		{
		}

        /// <summary>
        /// Json.NET matches parameters to JSON properties by name. The four code set values are
        /// kept here, and the rest go to the base with calculationsPrevented ahead of
        /// childEntityId.
        /// </summary>
        [JsonConstructor]
        protected CodeSetMisallocationAssignedEscalationValueProjectMessage(ProjectMessageLevel level, 
            ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, 
            string errorDetails, Guid entityId, Guid? childEntityId,
			string codeSetName, string codeName, string cashFlowScenarioName, Guid cashFlowScenarioId,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, 
                   calculationsPrevented, childEntityId, entityName, childEntityName, 
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            CodeSetName = codeSetName;
            CodeName = codeName;
            CashFlowScenarioName = cashFlowScenarioName;
            CashFlowScenarioId = cashFlowScenarioId;
		}

		/// <summary>
		/// Static, so the level can be read without an instance.
		/// </summary>
		public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
		public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

		/// <summary>
		/// Only the four fields are passed, in declaration order; EntityId, the level and other
		/// base values are not among the arguments.
		/// </summary>
		protected override ProjectMessage CloneProjectMessage()
		{
			return new CodeSetMisallocationAssignedEscalationValueProjectMessage(
					CodeSetName,
					CodeName,
					CashFlowScenarioName,
					CashFlowScenarioId);
		}

	}
}
