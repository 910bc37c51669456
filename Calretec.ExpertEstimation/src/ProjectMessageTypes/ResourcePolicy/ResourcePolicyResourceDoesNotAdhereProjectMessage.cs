using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ResourcePolicy
{
    /// <summary>
    /// The ResourcePolicyResourceDoesNotAdhereProjectMessage class. Provides features for the resource policy breach alert.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.ResourcePolicy)]
    public partial class ResourcePolicyResourceDoesNotAdhereProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Text of the policy that the resource breaks. It is set only through the JSON constructor
        /// or the other part of this partial class.
        /// </summary>
        public readonly string PolicyMessage;
        /// <summary>
        /// Name of the breached policy, stored alongside its text.
        /// </summary>
        public readonly string PolicyName;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ResourcePolicyResourceDoesNotAdhereProjectMessage class.
        /// </summary>
        public ResourcePolicyResourceDoesNotAdhereProjectMessage()
        {

        }


        /// <summary>
        /// Initializes a new instance of the ResourcePolicyResourceDoesNotAdhereProjectMessage class.
        /// </summary>
        /// <param name="level">The ProjectMessageLevel of this message.</param>
        /// <param name="source">The ProjectMessageSource of this message.</param>
        /// <param name="viewAction">The ProjectMessageViewAction for this message.</param>
        /// <param name="errorMessage">The message associated with the message.</param>
        /// <param name="errorDetails">The details associated with the message.</param>
        /// <param name="entityId">The id of the entity calling this message.</param>
        /// <param name="childEntityId">The id of the entity the calling entity must traverse to find the error.</param>
        /// <param name="policyName">The name of the policy.</param>
        /// <param name="policyMessage">The message associated with the policy.</param>
        /// <param name="calculationsPrevented">Identifies the calculations that will be prevented by this message.</param>
        /// <param name="entityName">An informative name for the entity generating the message</param>
        /// <param name="childEntityName">An informative name for the child entity associated with the message.</param>
        /// <param name="costEstimateLineNumber">The line number of the related CostEstimateLine.</param>
        /// <param name="viewTarget">The target of a view request</param>
        /// <param name="consolidateSimilarMessages">Indicates that this message should be consolidated within the UI</param>
        [JsonConstructor]
        protected ResourcePolicyResourceDoesNotAdhereProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, string policyName, string policyMessage, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Both policy fields are readonly, so a deserialised message keeps the values it was
            // saved with.
            PolicyName = policyName;
            PolicyMessage = policyMessage;
        }
        #endregion
        #region Message Logging

        /// <summary>
        /// The Default messge level for the ResourcePolicyResourceDoesNotAdhereProjectMessage (Warning).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

        #region Other Methods

        /// <summary>
        /// Rebuilds the message from the policy name, policy text and entity id. Level, details and
        /// calculations prevented are not passed.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // This calls a three-argument constructor declared in the other part of this partial
            // class, with arguments in the order policy name, policy text, entity id.
            return new ResourcePolicyResourceDoesNotAdhereProjectMessage(PolicyName, PolicyMessage, EntityId);
        }
        #endregion
    }
}
