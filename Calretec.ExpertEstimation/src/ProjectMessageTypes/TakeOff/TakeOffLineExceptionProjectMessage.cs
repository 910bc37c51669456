/*
 * Take-off warning that wraps an exception raised on a take-off line. The public constructor turns
 * the exception into the message text and its innermost message into the details. It stores the
 * take-off line number and line id in the base's cost-estimate line number and child entity id
 * slots. The clone reads those two slots back to rebuild the message.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.TakeOff
{
    [ProjectMessageHeader(ProjectMessageHeading.TakeOff)]
    public class TakeOffLineExceptionProjectMessage: ProjectMessage
    {
        public readonly Exception Exception;

        public TakeOffLineExceptionProjectMessage() : base()
        {
        }
        
        public TakeOffLineExceptionProjectMessage(ProjectMessageSource projectMessageSource, Exception exception, Guid entityId, string entityName, int takeOffLineNumber, Guid? takeOffLineId) : 
            base(projectMessageSource, ProjectMessageViewAction.Highlight, exception.Format(false), exception.InnermostExceptionMessage(), entityId, entityName, null, takeOffLineNumber, takeOffLineId)
            {
                Exception = exception;
            }

        [JsonConstructor]
        protected TakeOffLineExceptionProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage,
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

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            return new TakeOffLineExceptionProjectMessage(Source, Exception, EntityId, EntityName, CostEstimateLineNumber.GetValueOrDefault(), ChildEntityId);
        }
    }
}
