/*
 * Abstract layer shared by the direct cost schedule messages that carry a line number. Both
 * constructors pass every argument straight through to ProjectMessageWithLineNumber without adding
 * state. Optional parameters let subclasses omit trailing values such as child entity, view target
 * and consolidation flag.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    public abstract class DirectCostScheduleProjectMessageWithLineNumber : ProjectMessageWithLineNumber
    {
        protected DirectCostScheduleProjectMessageWithLineNumber()
        {
            // serialization only
        }

        /// <summary>
        /// Defaults let subclass constructors stop after entityName; consolidateSimilarMessages
        /// defaults to false and the rest to null.
        /// </summary>
        protected DirectCostScheduleProjectMessageWithLineNumber(ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, int? lineNumber = null, string entityName = null, string childEntityName = null, int? costEstimateLineNumber = null, Guid? childEntityId = null, ProjectMessageSource? viewTarget = null, bool consolidateSimilarMessages = false) : base(source, viewAction, errorMessage, errorDetails, entityId, lineNumber, entityName, childEntityName, costEstimateLineNumber, childEntityId, viewTarget, consolidateSimilarMessages)
        {
        }

        /// <summary>
        /// The class is abstract, so Newtonsoft never constructs it directly; subclass JSON
        /// constructors chain here and supply lineNumber and calculationsPrevented by position.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleProjectMessageWithLineNumber(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            int? lineNumber,
            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,
            Guid? childEntityId = null,
            string entityName = null,
            string childEntityName = null,
            int? costEstimateLineNumber = null,
            ProjectMessageSource? viewTarget = null,
            bool consolidateSimilarMessages = false
        ) : base(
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
        }
    }
}
