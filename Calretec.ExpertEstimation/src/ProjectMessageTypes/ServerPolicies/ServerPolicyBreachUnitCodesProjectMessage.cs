using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ServerPolicies
{
    /// <summary>
    /// The ServerPolicyBreachUnitCodesProjectMessage class. Provides features for the server policy codes breach alert.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.CodeSets)]
    public class ServerPolicyBreachUnitCodesProjectMessage : ProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitCodesProjectMessage class.
        /// </summary>
        public ServerPolicyBreachUnitCodesProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitCodesProjectMessage class - passing in the unit name
        /// </summary>
        /// <param name="unitName">The name of the unit in breach.</param>
        public ServerPolicyBreachUnitCodesProjectMessage(string unitName) : base(ProjectMessageLevel.Warning, ProjectMessageSource.ServerPolicies, ProjectMessageViewAction.Filter, ProjectMessageTypeResources.ServerPolicyUnitBreachCodesFormattedMessage.FormatWith(unitName), "Invalid Unit Used", Guid.Empty, new List<ScheduledCalculationType>())
        {
            // The unit name goes in EntityName. The entity id passed to the base is Guid.Empty, so
            // the message points at no particular entity.
            EntityName = unitName;
        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitCodesProjectMessage class.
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
        protected ServerPolicyBreachUnitCodesProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }
        #endregion
        #region Message Logging

        /// <summary>
        /// The Default messge level for the ServerPolicyBreachUnitCodesProjectMessage (Warning).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

        #region Other Methods

        /// <summary>
        /// Field-by-field copy through the JSON constructor. ViewTarget is taken from Source rather
        /// than from the original's ViewTarget.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // The calculations prevented list is passed as the same reference, not copied, so the
            // copy and the original share it.
            return new ServerPolicyBreachUnitCodesProjectMessage(Level, Source, ViewAction, Message, Details, EntityId, ChildEntityId, CalculationsPrevented, EntityName, ChildEntityName, CostEstimateLineNumber, Source, ConsolidateSimilarMessages);
        }
        #endregion
    }
}
