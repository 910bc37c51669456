/*
 * Warns that a group resource has no duration value. The public constructor targets the Resources
 * source with a Highlight action and nests a group-resource label inside the missing-duration
 * text. It also stores the resource name for cloning. The JSON constructor restores the base
 * fields by name and sets the name field itself, and a clone is rebuilt from the name and
 * EntityId.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.GroupResources
{
    /// <summary>
    /// Filed under the GroupResources heading.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.GroupResources)]
    public class GroupResourcesMissingDurationProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly; kept so the clone can rebuild the same text.
        /// </summary>
        public readonly string ResourceName;

        /// <summary>
        /// Leaves ResourceName null.
        /// </summary>
        public GroupResourcesMissingDurationProjectMessage()
        { }

        /// <summary>
        /// Example: a resource named Crane A fills the GroupResource label, and that label then
        /// fills MissingDurationValueFormattedMessage. resourceId becomes the entity id, and the
        /// name is passed to the base once more, after the empty details.
        /// </summary>
        public GroupResourcesMissingDurationProjectMessage(string resourceName, Guid resourceId)
            : base(ProjectMessageSource.Resources,
                   ProjectMessageViewAction.Highlight,
                   ProjectMessageTypeResources.MissingDurationValueFormattedMessage.FormatWith(ProjectMessageTypeResources.GroupResource.FormatWith(resourceName)),
                   string.Empty,
                   resourceId,
                   resourceName)
        {
            // Assigned after the base call.
            ResourceName = resourceName;
        }

        /// <summary>
        /// Has no line number, since this derives from ProjectMessage directly. resourceName binds
        /// by parameter name and is assigned in the body.
        /// </summary>
        [JsonConstructor]
        protected GroupResourcesMissingDurationProjectMessage(
                                                ProjectMessageLevel level,
                                                ProjectMessageSource source,
                                                ProjectMessageViewAction viewAction,
                                                string errorMessage,
                                                string errorDetails,
                                                Guid entityId,
                                                Guid? childEntityId,
                                                string resourceName,
                                                List<ScheduledCalculationType> calculationsPrevented,
                                                string entityName,
                                                string childEntityName,
                                                int? costEstimateLineNumber,
                                                ProjectMessageSource? viewTarget,
                                                bool consolidateSimilarMessages)
            : base(
                  level: level,
                  source: source,
                  viewAction: viewAction,
                  errorMessage: errorMessage,
                  errorDetails: errorDetails,
                  entityId: entityId,
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        { ResourceName = resourceName; }

        /// <summary>
        /// Warning is this type's default level.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        /// <summary>
        /// Returns the static value.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// EntityId holds the resourceId given at construction, so the clone points at the same
        /// resource.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new GroupResourcesMissingDurationProjectMessage(ResourceName, EntityId);
    }
}
