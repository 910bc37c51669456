/*
 * Turns one overhead cost schedule line into a project message built from the zero-value schedule
 * item text, with the source fixed to OverheadCostSchedule and a Highlight view action. The public
 * constructor formats that text from the line number. The JSON constructor hands every stored
 * field to the base class, and the clone rebuilds the message from the line number and entity id
 * alone. The default level is DoNotRaise.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleEstimatedRateOfZeroProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        #region Constructors

        public OverheadCostScheduleEstimatedRateOfZeroProjectMessage()
        {
        }

        /// <summary>
        /// The line text is formatted first and nested inside the outer message. For lineNumber 12
        /// the outer format receives the line text built from 12, and the last argument is "12".
        /// ToString on the nullable does not throw when lineNumber is null.
        /// </summary>
        public OverheadCostScheduleEstimatedRateOfZeroProjectMessage(int? lineNumber, Guid entityId) : base
            (
                ProjectMessageSource.OverheadCostSchedule,
                ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.ScheduleItemWithZeroValueFormattedMessage.FormatWith(ProjectMessageTypeResources.OverheadCostScheduleLine.FormatWith(lineNumber)),
                string.Empty,
                entityId,
                lineNumber,
                lineNumber.ToString()
            )
        { }

        /// <summary>
        /// Newtonsoft.Json binds these parameters to JSON properties by name, so their order need
        /// not match the base call, which takes lineNumber before calculationsPrevented.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleEstimatedRateOfZeroProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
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
        { }
        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.DoNotRaise; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Only LineNumber and EntityId are passed on, so the text is formatted afresh, and this
        /// method does not copy Level, the names or any other stored state.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new OverheadCostScheduleEstimatedRateOfZeroProjectMessage(LineNumber, EntityId);

        #endregion Protected Methods
    }
}
