/*
 * Defines an error-level cash flow message for a scenario that has costs after its last progress
 * claim date, and stores that date. Json.NET rebuilds it through the protected constructor, and
 * cloning passes EntityId, EntityName and the date to another constructor.
 */
using Newtonsoft.Json;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
	[ProjectMessageHeader(ProjectMessageHeading.CashFlow)]
	public partial class CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessage : ProjectMessage
	{
        /// <summary>
        /// Nullable and get-only; the parameterless constructor leaves it null.
        /// </summary>
        public DateTime? LastProgressClaimDate { get; }

        public CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessage()
        {
        }

        /// <summary>
        /// Json.NET binds parameters by name; the date parameter here is not nullable, and the base
        /// call takes calculationsPrevented before childEntityId.
        /// </summary>
        [JsonConstructor]
        protected CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessage(ProjectMessageLevel level, 
            ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, 
            string errorDetails, Guid entityId, Guid? childEntityId,
            System.Collections.Generic.List<Enums.ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, 
            bool consolidateSimilarMessages, DateTime lastProgressClaimDate) 
            : base(level, source, viewAction, errorMessage, errorDetails, 
                   entityId, calculationsPrevented, childEntityId, entityName, childEntityName,
                   costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            LastProgressClaimDate = lastProgressClaimDate;
        }

        /// <summary>
        /// Error rather than Warning for this message type.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Only EntityId, EntityName and the date are carried into the clone; the level and other
        /// base values are not passed.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            return new CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessage(EntityId, EntityName, LastProgressClaimDate);
        }
    }
}
