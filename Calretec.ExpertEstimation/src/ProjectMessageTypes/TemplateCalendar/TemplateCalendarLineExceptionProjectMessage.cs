/*
 * Error-level message for an exception raised on a template calendar line, shown under the
 * template calendar heading. Its public constructor fixes the source to ResourceTemplates and the
 * view action to Highlight, and formats the exception into the message and details. It stores the
 * calendar line number and line result id in the cost-estimate line number and child entity id
 * slots.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.TemplateCalendar
{
    [ProjectMessageHeader(ProjectMessageHeading.TemplateCalendar)]
    public class TemplateCalendarLineExceptionProjectMessage : ProjectMessage
    {
        public readonly Exception Exception;

        public TemplateCalendarLineExceptionProjectMessage() : base()
        {
        }
        
        /// <summary>
        /// Besides the two texts built from it, the exception is kept whole in the Exception field.
        /// </summary>
        public TemplateCalendarLineExceptionProjectMessage(Exception exception, Guid entityId, string entityName, int templateCalendarLineNumber, Guid? lineResultId) : 
        base(ProjectMessageSource.ResourceTemplates, ProjectMessageViewAction.Highlight, exception.Format(false), exception.InnermostExceptionMessage(), entityId, entityName, null, templateCalendarLineNumber, lineResultId)
        {
            Exception = exception;
        }

        [JsonConstructor]
        protected TemplateCalendarLineExceptionProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            Exception exception,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) :
            base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            Exception = exception;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Source is not passed, so a clone always reports ResourceTemplates even if the
            // restored message held another source; a null line number becomes 0.
            return new TemplateCalendarLineExceptionProjectMessage(Exception, EntityId, EntityName, CostEstimateLineNumber.GetValueOrDefault(), ChildEntityId);
        }
    }
}
