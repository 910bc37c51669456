/*
 * Turns one overhead cost schedule line into a project message from the missing-duration resource
 * text. The source is fixed to OverheadCostSchedule, with a Highlight view action and a Warning
 * default level. The public constructor nests the line text inside that message. The JSON
 * constructor restores the stored state and sets LineNumber again after the base call, and the
 * clone rebuilds from the line number and entity id.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleMissingDurationProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        #region Constructors

        public OverheadCostScheduleMissingDurationProjectMessage()
        {
        }

        /// <summary>
        /// For lineNumber 4, OverheadCostScheduleLine is formatted with 4 and that result fills the
        /// outer message. The base also receives 4 and the text "4".
        /// </summary>
        public OverheadCostScheduleMissingDurationProjectMessage(int? lineNumber, Guid entityId) : base
            (
                ProjectMessageSource.OverheadCostSchedule,
                ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.MissingDurationValueFormattedMessage.FormatWith(ProjectMessageTypeResources.OverheadCostScheduleLine.FormatWith(lineNumber)),
                string.Empty,
                entityId,
                lineNumber,
                lineNumber.ToString()
            )
        { }

        /// <summary>
        /// Bound by name from JSON. Every parameter is forwarded to the base, so the stored text is
        /// restored as written rather than formatted again.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleMissingDurationProjectMessage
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
        {
            LineNumber = lineNumber;
        }
        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Warning; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// The clone's text is regenerated from the resources, and this method copies no other
        /// stored state.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new OverheadCostScheduleMissingDurationProjectMessage(LineNumber, EntityId);

        #endregion Protected Methods
    }
}
