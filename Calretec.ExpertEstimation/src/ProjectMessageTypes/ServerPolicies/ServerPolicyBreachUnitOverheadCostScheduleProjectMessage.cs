using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ServerPolicies
{
    /// <summary>
    /// The ServerPolicyBreachUnitOverheadCostScheduleProjectMessage class. Provides features for the server policy overhead cost schedule breach alert.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class ServerPolicyBreachUnitOverheadCostScheduleProjectMessage : ProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitOverheadCostScheduleProjectMessage class.
        /// </summary>
        public ServerPolicyBreachUnitOverheadCostScheduleProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitOverheadCostScheduleProjectMessage class - passing in the unit name
        /// </summary>
        /// <param name="unitName">The name of the unit in breach.</param>
        public ServerPolicyBreachUnitOverheadCostScheduleProjectMessage(string unitName) : base(ProjectMessageLevel.Warning, ProjectMessageSource.ServerPolicies, ProjectMessageViewAction.Filter, ProjectMessageTypeResources.ServerPolicyUnitBreachOverheadCostScheduleFormattedMessage.FormatWith(unitName), "Invalid Unit Used", Guid.Empty, new List<ScheduledCalculationType>())
        {
            // The unit name is stored as EntityName because the message has no entity id, only
            // Guid.Empty.
            EntityName = unitName;
        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitOverheadCostScheduleProjectMessage class.
        /// </summary>
        /// <param name="level">The ProjectMessageLevel of this message.</param>
        /// <param name="source">The ProjectMessageSource of this message.</param>
        /// <param name="viewAction">The ProjectMessageViewAction for this message.</param>
        /// <param name="errorMessage">The message associated with the message.</param>
        /// <param name="errorDetails">The details associated with the message.</param>
        /// <param name="entityId">The id of the entity calling this message.</param>
        /// <param name="childEntityId">The id of the entity the calling entity must traverse to find the error.</param>
        /// <param name="calculationsPrevented">Identifies the calculations that will be prevented by this message.</param>
        /// <param name="entityName">An informative name for the entity generating the message</param>
        /// <param name="childEntityName">An informative name for the child entity associated with the message.</param>
        /// <param name="costEstimateLineNumber">The line number of the related CostEstimateLine.</param>
        /// <param name="viewTarget">The target of a view request</param>
        /// <param name="consolidateSimilarMessages">Indicates that this message should be consolidated within the UI</param>
        [JsonConstructor]
        protected ServerPolicyBreachUnitOverheadCostScheduleProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }
        #endregion
        #region Message Logging

        /// <summary>
        /// The Default messge level for the ServerPolicyBreachUnitOverheadCostScheduleProjectMessage (Warning).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

        #region Other Methods

        /// <summary>
        /// Full copy through the JSON constructor, with Source used as the view target.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // The argument order follows the JSON constructor. The list of calculations prevented
            // is shared with the original.
            return new ServerPolicyBreachUnitOverheadCostScheduleProjectMessage(Level, Source, ViewAction, Message, Details, EntityId, ChildEntityId, CalculationsPrevented, EntityName, ChildEntityName, CostEstimateLineNumber, Source, ConsolidateSimilarMessages);
        }
        #endregion
    }
}
