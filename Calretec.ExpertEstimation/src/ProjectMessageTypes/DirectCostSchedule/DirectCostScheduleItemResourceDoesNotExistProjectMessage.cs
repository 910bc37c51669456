/*
 * Reports, at error level, that a direct cost schedule item names a resource that is reported as
 * not existing. The text is the ResourceDoesNotExist resource filled with the resource name only,
 * while the line number travels separately for the highlighted line. The name is kept in a
 * readonly field, so both cloning and the JSON constructor can restore it.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    /// <summary>
    /// Grouped under the DirectCostSchedule heading.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleItemResourceDoesNotExistProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        /// <summary>
        /// Readonly, so it is assigned only in the constructors; cloning reads it back.
        /// </summary>
        public readonly string ResourceName;

        /// <summary>
        /// Leaves ResourceName null.
        /// </summary>
        public DirectCostScheduleItemResourceDoesNotExistProjectMessage()
        { }

        /// <summary>
        /// The parameter order is source, name, line number, entity id, which differs from the
        /// missing-column message; CloneProjectMessage uses this order. The message text holds the
        /// name but not the line number, which goes to the base as an int? and as text.
        /// </summary>
        public DirectCostScheduleItemResourceDoesNotExistProjectMessage(ProjectMessageSource projectMessageSource,
                                                                string resourceName,
                                                                int? lineNumber,
                                                                Guid entityId)
            : base(projectMessageSource,
                   ProjectMessageViewAction.Highlight,
                   ProjectMessageTypeResources.ResourceDoesNotExist.FormatWith(resourceName),
                   string.Empty,
                   entityId,
                   lineNumber,
                   lineNumber.ToString())
        {
            // Stored so the clone can rebuild the same text.
            ResourceName = resourceName;
            // The base has already been given the same line number.
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Json.NET binds resourceName to the serialized field by name, and the body assigns it
        /// because a readonly field can only be set in a constructor.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleItemResourceDoesNotExistProjectMessage(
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
            : base(
                  level: level,
                  source: source,
                  viewAction: viewAction,
                  errorMessage: errorMessage,
                  errorDetails: errorDetails,
                  entityId: entityId,
                  lineNumber: lineNumber,
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        { ResourceName = resourceName; }

        /// <summary>
        /// Error is this type's default level.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        /// <summary>
        /// Returns the static default.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// The arguments follow the public constructor's order of source, name, line number and
        /// entity id.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleItemResourceDoesNotExistProjectMessage(Source, ResourceName, LineNumber, EntityId);
    }
}
