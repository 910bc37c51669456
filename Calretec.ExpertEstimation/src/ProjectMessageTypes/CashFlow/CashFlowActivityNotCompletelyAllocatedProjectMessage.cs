/*
 * Carries an error-level cash flow message about an activity, holding its number, name, total
 * quantity and allocated quantity alongside the common base fields. The JSON constructor restores
 * those four values together with the base fields. Cloning builds a fresh message from them plus
 * EntityId and ChildEntityId.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    [ProjectMessageHeader(ProjectMessageHeading.CashFlow)]
    public partial class CashFlowActivityNotCompletelyAllocatedProjectMessage : ProjectMessage
    {
        public int ActivityNumber { get; }
        public readonly string ActivityName;
        /// <summary>
        /// Nullable, so a message can carry no total quantity, while AllocatedQuantity always holds
        /// a value.
        /// </summary>
        public decimal? Quantity { get; }
        public decimal AllocatedQuantity { get; }

        public CashFlowActivityNotCompletelyAllocatedProjectMessage()
        {
        }

        /// <summary>
        /// Used when restoring from JSON. The activity number, name and quantities are taken beyond
        /// the common base fields.
        /// </summary>
        [JsonConstructor]
        protected CashFlowActivityNotCompletelyAllocatedProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, int activityNumber, string activityName, decimal? quantity, decimal allocatedQuantity, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // These are set after the base constructor has run, so nothing in the base can see the
            // activity values while it is being built.
            ActivityNumber = activityNumber;
            ActivityName = activityName;
            Quantity = quantity;
            AllocatedQuantity = allocatedQuantity;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The copy takes only the activity values and the two ids. Level, text and the other
            // base fields come from the constructor that is called, not from this instance.
            return new CashFlowActivityNotCompletelyAllocatedProjectMessage(ActivityNumber, ActivityName, EntityId, Quantity, AllocatedQuantity, ChildEntityId);
        }
    }
}
