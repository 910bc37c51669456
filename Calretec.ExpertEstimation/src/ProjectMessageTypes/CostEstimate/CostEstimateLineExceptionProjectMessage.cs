/*
 * Carries an error raised while processing one cost estimate line, keeping the exception text and
 * inner exception text as its own properties and also passing them to the base as error message
 * and details. The public constructor fixes the view action to Highlight and passes null for the
 * argument between entityName and costEstimateLineNumber. The JSON constructor rebuilds every base
 * field from serialized values. Cloning goes back through the public constructor.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate
{
    [ProjectMessageHeader(ProjectMessageHeading.CostEstimates)]
    public class CostEstimateLineExceptionProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Same text the base receives as errorMessage; kept separately so it survives under its
        /// own property name.
        /// </summary>
        public string ExceptionMessage { get; set; }

        public string InnerExceptionMessage { get; set; }

        public CostEstimateLineExceptionProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// viewTarget is optional and is forwarded last, after lineResultId, matching the base
        /// parameter order.
        /// </summary>
        public CostEstimateLineExceptionProjectMessage(
            ProjectMessageSource projectMessageSource,
            ProjectMessageSource? viewTarget,
            string exceptionMessage,
            string innerExceptionMessage,
            Guid entityId,
            string entityName,
            int costEstimateLineNumber,
            Guid? lineResultId
        ) : base(
            projectMessageSource,
            ProjectMessageViewAction.Highlight,
            exceptionMessage,
            innerExceptionMessage,
            entityId,
            entityName,
            null,
            costEstimateLineNumber,
            lineResultId,
            viewTarget
        )
        {
            ExceptionMessage = exceptionMessage;
            InnerExceptionMessage = innerExceptionMessage;
        }

        /// <summary>
        /// Newtonsoft picks this constructor and binds parameters to JSON properties by name, so
        /// renaming exceptionMessage or innerExceptionMessage would leave those properties unset on
        /// load.
        /// </summary>
        [JsonConstructor]
        protected CostEstimateLineExceptionProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string exceptionMessage,
            string innerExceptionMessage,
            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages
        ) : base(
            level,
            source,
            viewAction,
            errorMessage,
            errorDetails,
            entityId,
            calculationsPrevented,
            childEntityId,
            entityName,
            childEntityName,
            costEstimateLineNumber,
            viewTarget,
            consolidateSimilarMessages
        )
        {
            ExceptionMessage = exceptionMessage;
            InnerExceptionMessage = innerExceptionMessage;
        }

        /// <summary>
        /// Static so the default can be read without an instance; DefaultLevel returns this Error
        /// value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Rebuilds via the public constructor: a null CostEstimateLineNumber becomes 0 through
        /// GetValueOrDefault, and ChildEntityId is passed in the lineResultId position.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new CostEstimateLineExceptionProjectMessage(Source, ViewTarget, ExceptionMessage, InnerExceptionMessage, EntityId, EntityName, CostEstimateLineNumber.GetValueOrDefault(), ChildEntityId);
    }
}
