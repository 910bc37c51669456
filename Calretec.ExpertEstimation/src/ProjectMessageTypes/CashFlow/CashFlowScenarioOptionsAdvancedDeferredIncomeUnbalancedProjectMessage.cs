/*
 * Builds a warning-level cash flow message saying a scenario's advanced deferred income does not
 * balance, and keeps the unbalanced amount. GenerateElements returns the text as three ordered
 * resource parts, and only the middle part has the amount attached for formatting. Json.NET
 * creates instances through the protected constructor, and CloneProjectMessage passes EntityId,
 * EntityName and the amount to another constructor.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    [ProjectMessageHeader(ProjectMessageHeading.CashFlow)]
    public partial class CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Get-only; it is 0 when the parameterless constructor is used.
        /// </summary>
        public decimal UnbalancedValue { get; }

        public CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedProjectMessage()
        {
        }

        /// <summary>
        /// Parameters are bound from JSON by name. The base receives calculationsPrevented before
        /// childEntityId, unlike this list.
        /// </summary>
        [JsonConstructor]
        protected CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage,
            string errorDetails, string scenarioName, Guid entityId, Guid? childEntityId,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages, decimal unbalancedValue)
            : base(level, source, viewAction, errorMessage, errorDetails, 
                   entityId, calculationsPrevented, childEntityId, entityName, childEntityName,
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            UnbalancedValue = unbalancedValue;
        }

        #region GenerateMessageElements
        /// <summary>
        /// Creates a new array on each call. The Order values 1, 2 and 3 fix the sequence, and
        /// DecimalToFormatWith is set on part 2 only; for an UnbalancedValue of -300, -300 goes
        /// with part 2 and the other two parts carry no number.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ProjectMessageElement> GenerateElements()
        {
            return new[]
                {
                    new ProjectMessageElement {Order = 1, MessageElement = ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedPart1},
                    new ProjectMessageElement
                    {
                        Order = 2, MessageElement = ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedPart2,
                        DecimalToFormatWith = UnbalancedValue
                    },
                    new ProjectMessageElement
                    { 
                        Order = 3, MessageElement = ProjectMessageTypeResources.CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedPart3
                    },
                };
        }
        #endregion

        /// <summary>
        /// Static, so the level can be read without an instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// The clone is built from EntityId, EntityName and UnbalancedValue; the current level and
        /// other base values are not carried over.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            return new CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedProjectMessage(EntityId, EntityName, UnbalancedValue);
        }
    }
}
