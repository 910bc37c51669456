using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ServerPolicies
{
    /// <summary>
    /// The ServerPolicyBreachUnitTakeOffProjectMessage class. Provides features for the server policy take off breach alert.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.TakeOff)]
    public class ServerPolicyBreachUnitTakeOffProjectMessage : ProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitTakeOffProjectMessage class.
        /// </summary>
        public ServerPolicyBreachUnitTakeOffProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitTakeOffProjectMessage class - passing in an entityId
        /// </summary>
        /// <param name="entityId">The id of the cost estimate line calling this message.</param>
        /// <param name="takeOffName">The name of the take off.</param>
        /// <param name="unitName">The name of the unit in breach.</param>
        public ServerPolicyBreachUnitTakeOffProjectMessage(Guid entityId, string takeOffName, string unitName)
            : base(ProjectMessageLevel.Warning, ProjectMessageSource.ServerPolicies, ProjectMessageViewAction.Filter, ProjectMessageTypeResources.ServerPolicyUnitBreachTakeOffFormattedMessage.FormatWith(unitName, takeOffName), "Invalid Unit Used", entityId, new List<ScheduledCalculationType>())
        {
            // Unlike the other unit-breach messages, this one carries the cost estimate line's id.
            // EntityName still holds the unit name, not the take-off name. The take-off name
            // appears only in the formatted text, with the unit placed first.
            EntityName = unitName;
        }

        /// <summary>
        /// Initializes a new instance of the ServerPolicyBreachUnitTakeOffProjectMessage class.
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
        protected ServerPolicyBreachUnitTakeOffProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }
        #endregion
        #region Message Logging

        /// <summary>
        /// The Default messge level for the ServerPolicyBreachUnitTakeOffProjectMessage (Warning).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

        #region Other Methods

        /// <summary>
        /// Copies all fields through the JSON constructor. The take-off name survives only inside
        /// Message, and ViewTarget is taken from Source.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // The copy shares the original's CalculationsPrevented list.
            return new ServerPolicyBreachUnitTakeOffProjectMessage(Level, Source, ViewAction, Message, Details, EntityId, ChildEntityId, CalculationsPrevented, EntityName, ChildEntityName, CostEstimateLineNumber, Source, ConsolidateSimilarMessages);
        }
        #endregion
    }
}
