/*
 * Builds a warning-level cash flow message for an activity on a date. Its text comes from a
 * resource template formatted with the activity number, name and date. A scenario label is also
 * built, and it includes the period number only when that number is non-zero. The activity values,
 * scenario name and period are kept as members so that JSON restore and cloning can rebuild the
 * same message. Cloning passes these values back through the public constructor, which formats
 * both strings again.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    [ProjectMessageHeader(ProjectMessageHeading.CashFlow)]
    public class CashFlowQuantityOverTimeQuantityAssignedToNonWorkDayProjectMessage : ProjectMessage
    {
        public int ActivityNumber { get; }
        public string ActivityName { get; }
        public readonly DateTime ActivityDate;
        public readonly int PeriodNumber;
        public readonly string ScenarioName;

        public CashFlowQuantityOverTimeQuantityAssignedToNonWorkDayProjectMessage()
        {
        }

        /// <summary>
        /// The message text is the resource template formatted with number, name and date, the
        /// details are null, and activityId becomes the entity id. For scenario "Base" with period
        /// 3, the label uses the name-and-period format with "Base" and 3. With period 0, it uses
        /// the name-only format with "Base". The remaining base arguments are null.
        /// </summary>
        public CashFlowQuantityOverTimeQuantityAssignedToNonWorkDayProjectMessage(int activityNumber, string activityName, DateTime activityDate, Guid activityId, string scenarioName, int periodNumber)
            : base(ProjectMessageSource.CashFlow, ProjectMessageViewAction.None,
                ProjectMessageTypeResources.CashFlowQuantityOverTimeQuantityAssignedToNonWorkDay.FormatWith(activityNumber, activityName, activityDate), null, activityId,
                    (periodNumber != 0 ? ProjectMessageTypeResources.CashFlowScenarioNamePeriodNumberFormat.FormatWith(scenarioName, periodNumber) : ProjectMessageTypeResources.CashFlowScenarioNameWithoutPeriodNumberFormat.FormatWith(scenarioName)),
                null, null, null, null)
        {
            ActivityNumber = activityNumber;
            ActivityName = activityName;
            ActivityDate = activityDate;
            ScenarioName = scenarioName;
            PeriodNumber = periodNumber;
        }

        /// <summary>
        /// Used when restoring from JSON. The activity number, name, date, scenario name and period
        /// are restored here.
        /// </summary>
        [JsonConstructor]
        protected CashFlowQuantityOverTimeQuantityAssignedToNonWorkDayProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, int activityNumber, string activityName, DateTime activityDate, string scenarioName, int periodNumber,
            List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Restores exactly the members that the public constructor needs, which is what lets a
            // restored message be cloned.
            ActivityNumber = activityNumber;
            ActivityName = activityName;
            ActivityDate = activityDate;
            ScenarioName = scenarioName;
            PeriodNumber = periodNumber;
        }

        /// <summary>
        /// Warning, unlike the error level used by the other activity messages under this heading.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Rebuilding through the public constructor recomputes both the text and the scenario
            // label from the stored values, rather than copying the current ErrorMessage.
            return new CashFlowQuantityOverTimeQuantityAssignedToNonWorkDayProjectMessage(ActivityNumber, ActivityName, ActivityDate, EntityId, ScenarioName, PeriodNumber);
        }
    }
}
