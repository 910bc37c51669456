using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ServerPolicies
{
    /// <summary>
    /// The ServerPolicyBreachUnitBaseResourcesProjectMessage class. Provides features for the server policy base resources breach alert.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
    public class ServerPolicyBreachUnitBaseResourcesProjectMessage : ProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitBaseResourcesProjectMessage class.
        /// </summary>
        public ServerPolicyBreachUnitBaseResourcesProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitBaseResourcesProjectMessage class - passing in the unit name
        /// </summary>
        /// <param name="unitName">The name of the unit in breach.</param>
        public ServerPolicyBreachUnitBaseResourcesProjectMessage(string unitName) : base(ProjectMessageLevel.Warning, ProjectMessageSource.ServerPolicies, ProjectMessageViewAction.Filter, ProjectMessageTypeResources.ServerPolicyUnitBreachBaseResourcesFormattedMessage.FormatWith(unitName), "Invalid Unit Used", Guid.Empty, new List<ScheduledCalculationType>())
        {
            // EntityName carries the unit name because Guid.Empty is passed as the entity id and
            // no entity is referenced.
            EntityName = unitName;
        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitBaseResourcesProjectMessage class.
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
        protected ServerPolicyBreachUnitBaseResourcesProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }
        #endregion
        #region Message Logging

        /// <summary>
        /// The Default messge level for the ServerPolicyBreachUnitBaseResourcesProjectMessage (Warning).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

        #region Other Methods

        /// <summary>
        /// Copies every stored field through the JSON constructor. Source is passed as the view
        /// target, so the copy's ViewTarget equals its Source whatever the original held.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // The argument order must match the JSON constructor's parameter order: level, source,
            // view action, message, details, entity id, child id, calculations prevented, entity
            // name, child name, line number, view target, consolidate flag.
            return new ServerPolicyBreachUnitBaseResourcesProjectMessage(Level, Source, ViewAction, Message, Details, EntityId, ChildEntityId, CalculationsPrevented, EntityName, ChildEntityName, CostEstimateLineNumber, Source, ConsolidateSimilarMessages);
        }
        #endregion
    }
}
