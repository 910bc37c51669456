/*
 * Builds a cost estimate message with fixed resource text for a line, uses the Highlight view
 * action, and defaults to the DoNotRaise level. The line number is kept as a field so that JSON
 * restore and cloning can rebuild the message. Cloning passes Source, ViewTarget, LineNumber,
 * EntityId, EntityName and ChildEntityId through the public constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate
{
    [ProjectMessageHeader(ProjectMessageHeading.CostEstimates)]
    public class CostEstimateLineResourceWithNoQuantityProjectMessage : ProjectMessage
    {
        public readonly int LineNumber;

        public CostEstimateLineResourceWithNoQuantityProjectMessage()
        {
        }

        /// <summary>
        /// The text takes no arguments. The line number is stored in LineNumber and also passed to
        /// the base as the cost estimate line number.
        /// </summary>
        public CostEstimateLineResourceWithNoQuantityProjectMessage(ProjectMessageSource projectMessageSource, ProjectMessageSource? viewTarget
             , int lineNumber, Guid entityId, string entityName, Guid? lineId)
             : base(projectMessageSource, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.CostEstimateLineResourceWithNoQuantity, string.Empty, entityId, entityName, null, lineNumber, lineId, viewTarget)
        {
            LineNumber = lineNumber;
        }

        [JsonConstructor]
        protected CostEstimateLineResourceWithNoQuantityProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, int lineNumber, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            LineNumber = lineNumber;
        }

        /// <summary>
        /// DoNotRaise rather than Warning or Error. Because it is static, callers can read it
        /// without an instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.DoNotRaise;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The line id for the copy comes from ChildEntityId, and the text is the same fixed
            // resource string.
            return new CostEstimateLineResourceWithNoQuantityProjectMessage(Source, ViewTarget, LineNumber, EntityId, EntityName, ChildEntityId);
        }
    }
}
