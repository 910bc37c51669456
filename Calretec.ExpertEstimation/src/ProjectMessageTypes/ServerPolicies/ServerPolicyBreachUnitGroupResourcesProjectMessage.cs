using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ServerPolicies
{
    /// <summary>
    /// The ServerPolicyBreachUnitGroupResourcesProjectMessage class. Provides features for the server policy group resources breach alert.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.GroupResources)]
    public class ServerPolicyBreachUnitGroupResourcesProjectMessage : ProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitGroupResourcesProjectMessage class.
        /// </summary>
        public ServerPolicyBreachUnitGroupResourcesProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitGroupResourcesProjectMessage class - passing in the unit name
        /// </summary>
        /// <param name="unitName">The name of the unit.</param>
        public ServerPolicyBreachUnitGroupResourcesProjectMessage(string unitName) : base(ProjectMessageLevel.Warning, ProjectMessageSource.ServerPolicies, ProjectMessageViewAction.Filter, ProjectMessageTypeResources.ServerPolicyUnitBreachGroupResourcesFormattedMessage.FormatWith(unitName), "Invalid Unit Used", Guid.Empty, new List<ScheduledCalculationType>())
        {
            // The unit name is kept in EntityName because the base receives Guid.Empty as the
            // entity id. An empty calculations list is passed, so no calculation is blocked by
            // this message.
            EntityName = unitName;
        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitGroupResourcesProjectMessage class.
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
        protected ServerPolicyBreachUnitGroupResourcesProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }
        #endregion
        #region Message Logging

        /// <summary>
        /// The Default messge level for the ServerPolicyBreachUnitGroupResourcesProjectMessage (Warning).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

        #region Other Methods

        /// <summary>
        /// Full copy through the JSON constructor, except that ViewTarget is replaced by Source.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // The argument positions must line up with the JSON constructor's signature. Adding a
            // parameter there needs a matching change here.
            return new ServerPolicyBreachUnitGroupResourcesProjectMessage(Level, Source, ViewAction, Message, Details, EntityId, ChildEntityId, CalculationsPrevented, EntityName, ChildEntityName, CostEstimateLineNumber, Source, ConsolidateSimilarMessages);
        }
        #endregion
    }
}
