/*
 * Builds a warning-level cost estimate message for a line that names a resource, formatting its
 * text from the ResourceDoesNotExist template with the resource name. The resource name and line
 * number are kept as fields so that JSON restore and cloning can rebuild the message. The clone
 * passes Source, ViewTarget, the two fields, EntityId, EntityName and ChildEntityId back through
 * the public constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate
{
    [ProjectMessageHeader(ProjectMessageHeading.CostEstimates)]
    public class CostEstimateLineResourceDoesNotExistProjectMessage : ProjectMessage
    {
        public readonly string ResourceName;
        /// <summary>
        /// This duplicates the line number given to the base, so the clone can pass it back as a
        /// plain int.
        /// </summary>
        public readonly int LineNumber;

        public CostEstimateLineResourceDoesNotExistProjectMessage()
        {
        }

        /// <summary>
        /// The line number is stored here and also passed to the base as the cost estimate line
        /// number. The details are empty and the view action is Highlight.
        /// </summary>
        public CostEstimateLineResourceDoesNotExistProjectMessage(ProjectMessageSource projectMessageSource, ProjectMessageSource? viewTarget
            , string resourceName, int lineNumber, Guid entityId, string entityName, Guid? lineId)
             : base(projectMessageSource, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.ResourceDoesNotExist.FormatWith(resourceName), string.Empty, entityId, entityName, null, lineNumber, lineId, viewTarget)
        {
            ResourceName = resourceName;
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Takes lineNumber and costEstimateLineNumber as separate parameters, so each is restored
        /// on its own.
        /// </summary>
        [JsonConstructor]
        protected CostEstimateLineResourceDoesNotExistProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, string resourceName, int lineNumber, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            ResourceName = resourceName;
            LineNumber = lineNumber;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The text is formatted again from ResourceName rather than copied, and the line id
            // comes from ChildEntityId.
            return new CostEstimateLineResourceDoesNotExistProjectMessage(Source, ViewTarget, ResourceName, LineNumber, EntityId, EntityName, ChildEntityId);
        }
    }
}
