/*
 * Builds an error-level cash flow message for a scenario id, using the
 * CashFlowActiveScenarioLongerThan100Years resource text with the Highlight view action, and lists
 * the CashFlow calculation as one it prevents. The public constructor sets the prevented list
 * itself, while the JSON constructor takes that list from stored data. Cloning rebuilds the
 * message through the public constructor from EntityId alone.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    [ProjectMessageHeader(ProjectMessageHeading.CashFlow)]
    public class CashFlowActiveScenarioDurationGreaterThan100YearsProjectMessage : ProjectMessage
    {
        public CashFlowActiveScenarioDurationGreaterThan100YearsProjectMessage()
        {
        }

        public CashFlowActiveScenarioDurationGreaterThan100YearsProjectMessage(Guid cashFlowScenarioId)
            : base(ProjectMessageSource.CashFlowResourceUsage, ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.CashFlowActiveScenarioLongerThan100Years,
                string.Empty, cashFlowScenarioId, null, null, null, null, null)
        {
            // Only the public constructor fills this list, so every message built here prevents
            // the CashFlow calculation type.
            CalculationsPrevented = new List<ScheduledCalculationType> { ScheduledCalculationType.CashFlow };
        }

        /// <summary>
        /// Restores every base field as stored, including whatever prevented-calculation list was
        /// saved with the message.
        /// </summary>
        [JsonConstructor]
        protected CashFlowActiveScenarioDurationGreaterThan100YearsProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }

        /// <summary>
        /// Being static, the level can be read without an instance, and DefaultLevel returns the
        /// same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Because this goes through the public constructor, the copy gets fresh resource text
            // and the CashFlow prevented list, and it does not take this instance's level, details
            // or other base fields.
            return new CashFlowActiveScenarioDurationGreaterThan100YearsProjectMessage(EntityId);
        }
    }
}
