/*
 * Carries an exception's message and inner message as an overhead cost schedule project message
 * with a Highlight view action and an Error default level. The two texts go to the base class as
 * the error message and details. They are also kept in ExceptionMessage and InnerExceptionMessage,
 * which each constructor sets after its base call. The clone reads those properties back, together
 * with Source, EntityId and LineNumber, to rebuild the message.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleExceptionProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        #region Public Properties

        public string ExceptionMessage { get; set; }
        public string InnerExceptionMessage { get; set; }

        #endregion Public Properties

        #region Constructors

        public OverheadCostScheduleExceptionProjectMessage()
        {
        }

        /// <summary>
        /// The source here is a caller argument rather than a fixed value. A lineNumber of 7 is
        /// stored both as 7 and as the text "7".
        /// </summary>
        public OverheadCostScheduleExceptionProjectMessage
        (
            ProjectMessageSource projectMessageSource,
            string exceptionMessage,
            string innerExceptionMessage,
            Guid entityId,
            int? lineNumber
        )
            : base
            (
                projectMessageSource,
                ProjectMessageViewAction.Highlight,
                exceptionMessage,
                innerExceptionMessage,
                entityId,
                lineNumber,
                lineNumber.ToString()
            )
        {
            // Newtonsoft.Json writes public properties by default, so these copies let both the
            // JSON constructor and the clone recover the original texts.
            ExceptionMessage = exceptionMessage;
            InnerExceptionMessage = innerExceptionMessage;
        }

        /// <summary>
        /// exceptionMessage and innerExceptionMessage are matched by name from JSON and set here,
        /// because the base call does not take them.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleExceptionProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            int? lineNumber,
            string exceptionMessage,
            string innerExceptionMessage,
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
            ExceptionMessage = exceptionMessage;
            InnerExceptionMessage = innerExceptionMessage;
        }
        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Error; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Source is read back rather than fixed, so a clone keeps the source given at
        /// construction.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new OverheadCostScheduleExceptionProjectMessage
            (
                Source,
                ExceptionMessage,
                InnerExceptionMessage,
                EntityId,
                LineNumber
            );

        #endregion Protected Methods
    }
}
