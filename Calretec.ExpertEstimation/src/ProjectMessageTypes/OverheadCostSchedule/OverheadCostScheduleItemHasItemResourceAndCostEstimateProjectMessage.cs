/*
 * Turns one overhead cost schedule line into a project message built from the resource text about
 * an item having both an item resource and a cost estimate. The source is fixed to
 * OverheadCostSchedule with a Highlight view action, and the default level is DoNotRaise. Only the
 * line number and entity id vary between instances. The JSON constructor restores the full stored
 * state, while the clone rebuilds from those two values.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleItemHasItemResourceAndCostEstimateProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        #region Constructors

        public OverheadCostScheduleItemHasItemResourceAndCostEstimateProjectMessage()
        {
        }

        /// <summary>
        /// OverheadCostScheduleLine is formatted with the line number first, and that result fills
        /// the outer message. The error details are always passed as string.Empty.
        /// </summary>
        public OverheadCostScheduleItemHasItemResourceAndCostEstimateProjectMessage(int? lineNumber, Guid entityId) : base
            (
                ProjectMessageSource.OverheadCostSchedule,
                ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.ScheduleItemHasItemResourceAndCostEstimate.FormatWith(ProjectMessageTypeResources.OverheadCostScheduleLine.FormatWith(lineNumber)),
                string.Empty,
                entityId,
                lineNumber,
                lineNumber.ToString()
            )
        { }

        /// <summary>
        /// Each parameter is bound by name from JSON and forwarded as is, so the level, the names
        /// and calculationsPrevented survive deserialization.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleItemHasItemResourceAndCostEstimateProjectMessage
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
        /// Passing only LineNumber and EntityId regenerates the text, and this method copies no
        /// other stored values of this instance.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new OverheadCostScheduleItemHasItemResourceAndCostEstimateProjectMessage(LineNumber, EntityId);

        #endregion Protected Methods
    }
}
