/*
 * Serves as the abstract base for overhead cost schedule messages that carry a line number. It
 * only forwards to ProjectMessageWithLineNumber. The normal constructor defaults every field after
 * lineNumber to null or false, and the JSON constructor passes through a level and a list of
 * prevented calculations.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    public abstract class OverheadCostScheduleProjectMessageWithLineNumber : ProjectMessageWithLineNumber
    {
        protected OverheadCostScheduleProjectMessageWithLineNumber()
        {
        }

        /// <summary>
        /// Arguments are forwarded in the same order. A subclass that passes only the first six
        /// arguments gets no entity name, no child id, no view target and no consolidation.
        /// </summary>
        protected OverheadCostScheduleProjectMessageWithLineNumber(ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, int? lineNumber = null, string entityName = null, string childEntityName = null, int? costEstimateLineNumber = null,
            Guid? childEntityId = null, ProjectMessageSource? viewTarget = null, bool consolidateSimilarMessages = false)
            : base(source, viewAction, errorMessage, errorDetails, entityId, lineNumber, entityName, childEntityName, costEstimateLineNumber,
                childEntityId, viewTarget, consolidateSimilarMessages)
        {
        }

        /// <summary>
        /// The parameter order differs from the constructor above: calculationsPrevented comes
        /// after lineNumber, and childEntityId moves ahead of entityName. A subclass's JSON
        /// constructor must pass its arguments in this order.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleProjectMessageWithLineNumber(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction,
            string errorMessage, string errorDetails, Guid entityId, int? lineNumber, List<ScheduledCalculationType> calculationsPrevented, Guid? childEntityId = null,
            string entityName = null, string childEntityName = null, int? costEstimateLineNumber = null, ProjectMessageSource? viewTarget = null,
            bool consolidateSimilarMessages = false)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName,
                costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }
    }
}
