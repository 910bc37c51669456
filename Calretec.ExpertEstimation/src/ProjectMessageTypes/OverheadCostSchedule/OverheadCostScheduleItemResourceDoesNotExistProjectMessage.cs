/*
 * Reports an overhead cost schedule line that refers to a resource by name, keeping that name in
 * ResourceName alongside the base message fields. The caller supplies the source. The text is
 * formatted from the resource name alone, while the line number goes to the base class as a value
 * and as text. The default level is Error, and the clone rebuilds the message from Source,
 * ResourceName, EntityId and LineNumber.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleItemResourceDoesNotExistProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        #region Public Fields

        /// <summary>
        /// Readonly and set only in the constructors. The parameterless constructor leaves it null.
        /// </summary>
        public readonly string ResourceName;

        #endregion Public Fields

        #region Constructors

        public OverheadCostScheduleItemResourceDoesNotExistProjectMessage()
        {
        }

        public OverheadCostScheduleItemResourceDoesNotExistProjectMessage
        (
           ProjectMessageSource projectMessageSource,
           string resourceName,
           Guid entityId,
           int? lineNumber
        ) : base
            (
                projectMessageSource,
                ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.ResourceDoesNotExist.FormatWith(resourceName),
                string.Empty,
                entityId,
                lineNumber,
                lineNumber.ToString()
            )
        {
            ResourceName = resourceName;
        }

        /// <summary>
        /// resourceName is matched by name from JSON and assigned after the base call, which has no
        /// parameter for it.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleItemResourceDoesNotExistProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string resourceName,
            int? lineNumber,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
                : base
                (
                    level,
                    source,
                    viewAction,
                    errorMessage,
                    errorDetails,
                    entityId,
                    lineNumber,
                    calculationsPrevented,
                    childEntityId,
                    entityName,
                    childEntityName,
                    costEstimateLineNumber,
                    viewTarget,
                    consolidateSimilarMessages
                )
        {
            ResourceName = resourceName;
        }

        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Error; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// ResourceName is passed back in, so the clone's text is formatted from the same name.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new OverheadCostScheduleItemResourceDoesNotExistProjectMessage
            (
                Source,
                ResourceName,
                EntityId,
                LineNumber
            );

        #endregion Protected Methods
    }
}
