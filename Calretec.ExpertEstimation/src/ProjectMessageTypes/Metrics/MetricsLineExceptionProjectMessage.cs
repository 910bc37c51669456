/*
 * Reports, at the Error level, an exception thrown while processing a metric line. The public
 * constructor takes its message and details from the exception. It sets the line id as
 * ChildEntityId after the base call, because the base call receives null in that position. The
 * JSON constructor restores all stored fields as they are.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Metrics
{
    [ProjectMessageHeader(ProjectMessageHeading.Metrics)]
    public class MetricsLineExceptionProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Keeps the exception itself. The clone needs it to recompute the text.
        /// </summary>
        public readonly Exception Exception;
        /// <summary>
        /// Records the line number, which is also passed to the base constructor.
        /// </summary>
        public readonly int MetricLineNumber;

        public MetricsLineExceptionProjectMessage()
        {
        }

        public MetricsLineExceptionProjectMessage(ProjectMessageSource projectMessageSource, Exception exception, Guid entityId, Guid? lineId, string entityName, int metricLineNumber)
            : base(projectMessageSource, ProjectMessageViewAction.Highlight, exception.Format(), exception.InnermostExceptionMessage(), entityId, entityName, null, metricLineNumber)
        {
            Exception = exception;
            // The child id is set here rather than through the base call, and a null lineId leaves
            // the message without a child entity.
            ChildEntityId = lineId;
            MetricLineNumber = metricLineNumber;
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing. It keeps the stored level,
        /// text and prevented calculations instead of deriving them from the exception.
        /// </summary>
        [JsonConstructor]
        protected MetricsLineExceptionProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage,
            string errorDetails, Guid entityId, Guid? childEntityId, Exception exception, int metricLineNumber, List<ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber,
                viewTarget, consolidateSimilarMessages)
        {
            Exception = exception;
            MetricLineNumber = metricLineNumber;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The text and details are recomputed from Exception rather than copied, and the child
            // id comes from ChildEntityId.
            return new MetricsLineExceptionProjectMessage(Source, Exception, EntityId, ChildEntityId, EntityName, MetricLineNumber);
        }
    }
}
