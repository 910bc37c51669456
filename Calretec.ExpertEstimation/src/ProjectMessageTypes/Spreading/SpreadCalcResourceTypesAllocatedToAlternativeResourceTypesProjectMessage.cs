/*
 * Reports, as a spreading warning, that resource types in a pool were allocated to alternative
 * resource types. It holds the pool name and an already-built text about those resource types. The
 * message attaches to the project rather than to a line, so it derives from ProjectMessage. The
 * public constructor formats the text, the JSON constructor restores a saved message, and
 * CloneProjectMessage rebuilds through the public constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcResourceTypesAllocatedToAlternativeResourceTypesProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Set by a constructor; null after the parameterless one.
        /// </summary>
        public readonly string PoolName;
        /// <summary>
        /// Holds text supplied by the caller and inserted into the template as is; nothing here
        /// builds or checks it.
        /// </summary>
        public readonly string ResourceTypesMessage;

        public SpreadCalcResourceTypesAllocatedToAlternativeResourceTypesProjectMessage() { }

        /// <summary>
        /// poolName and resourceTypesMessage fill the template in that order. No details text is
        /// passed, and the project id is given by name as the entity id.
        /// </summary>
        public SpreadCalcResourceTypesAllocatedToAlternativeResourceTypesProjectMessage(string poolName, string resourceTypesMessage, System.Guid projectId)
            : base(
                ProjectMessageSource.Spread,
                ProjectMessageViewAction.None,
                ProjectMessageTypeResources.SpreadCalcResourceTypesAllocatedToAlternativeResourceTypes.FormatWith(poolName, resourceTypesMessage),
                entityId: projectId)
        {
            PoolName = poolName;
            ResourceTypesMessage = resourceTypesMessage;
        }

        /// <summary>
        /// No line number is passed to the base here, unlike the line-numbered messages; poolName
        /// and resourceTypesMessage are bound by name from the saved JSON.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcResourceTypesAllocatedToAlternativeResourceTypesProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            string poolName,
            string resourceTypesMessage,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            PoolName = poolName;
            ResourceTypesMessage = resourceTypesMessage;
        }

        /// <summary>
        /// Warning level; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // EntityId goes back as the project id, so the clone attaches to the same project with
            // text formatted again from the stored pool name and resource-types text.
            return new SpreadCalcResourceTypesAllocatedToAlternativeResourceTypesProjectMessage(PoolName, ResourceTypesMessage, EntityId);
        }
    }
}
