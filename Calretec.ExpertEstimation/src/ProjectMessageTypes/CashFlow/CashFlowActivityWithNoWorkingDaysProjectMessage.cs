/*
 * Carries an error-level cash flow message that names an activity by number and name. The JSON
 * constructor restores both values alongside the base fields, and cloning rebuilds the message
 * from them with EntityId and ChildEntityId.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    [ProjectMessageHeader(ProjectMessageHeading.CashFlow)]
    public partial class CashFlowActivityWithNoWorkingDaysProjectMessage : ProjectMessage
    {
        public int ActivityNumber { get; }
        /// <summary>
        /// This is a public readonly field, unlike ActivityNumber, which is a property. Both are
        /// assigned only in constructors.
        /// </summary>
        public readonly string ActivityName;

        public CashFlowActivityWithNoWorkingDaysProjectMessage()
        {
        }

        /// <summary>
        /// Used when restoring from JSON. The activity number and name are taken beyond the common
        /// base fields.
        /// </summary>
        [JsonConstructor]
        protected CashFlowActivityWithNoWorkingDaysProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, int activityNumber, string activityName, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Assigned after the base constructor has run, so the base fields cannot depend on the
            // activity values.
            ActivityNumber = activityNumber;
            ActivityName = activityName;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The argument order is number, name, entity id, then child entity id. Base fields
            // other than the two ids are not copied from this instance.
            return new CashFlowActivityWithNoWorkingDaysProjectMessage(ActivityNumber, ActivityName, EntityId, ChildEntityId);
        }
    }
}
