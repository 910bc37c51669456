/*
 * Reports an overhead cost schedule line whose item type and parent type are both recorded,
 * keeping them in the public Type and ParentType fields. The source is fixed to
 * OverheadCostSchedule, with a Highlight view action and a DoNotRaise default level. The text is
 * formatted once, at construction, from the line number and the descriptions of the two types. The
 * clone reads the fields back and formats the text again.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleItemTypeDoesNotMatchParentProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        #region Public Fields

        /// <summary>
        /// These fields are not readonly and can be reassigned after construction. The stored text
        /// does not follow such changes, but a clone made afterwards does.
        /// </summary>
        public CostScheduleItemType Type;
        public CostScheduleItemType ParentType;

        #endregion Public Fields

        #region Constructors

        public OverheadCostScheduleItemTypeDoesNotMatchParentProjectMessage() { }

        /// <summary>
        /// type and parentType are passed through ToDescription before formatting, so the text
        /// shows their descriptions while the fields keep the enum values.
        /// </summary>
        public OverheadCostScheduleItemTypeDoesNotMatchParentProjectMessage
        (
            CostScheduleItemType type,
            CostScheduleItemType parentType,
            int? lineNumber,
            Guid entityId
        ) : base
            (
                ProjectMessageSource.OverheadCostSchedule,
                ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.OverheadCostScheduleItemTypeDoesNotMatchParentFormattedMessage.FormatWith(lineNumber, type.ToDescription(), parentType.ToDescription()),
                string.Empty,
                entityId,
                lineNumber,
                lineNumber.ToString()
            )
        {
            Type = type;
            ParentType = parentType;
            LineNumber = lineNumber;
        }
        /// <summary>
        /// type and parentType are bound by name from JSON and set after the base call, while
        /// lineNumber goes only through the base.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleItemTypeDoesNotMatchParentProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            CostScheduleItemType type,
            CostScheduleItemType parentType,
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
            Type = type;
            ParentType = parentType;
        }
        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.DoNotRaise; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// The argument order is Type, ParentType, LineNumber, then EntityId, matching the public
        /// constructor above.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new OverheadCostScheduleItemTypeDoesNotMatchParentProjectMessage(Type, ParentType, LineNumber, EntityId);

        #endregion Protected Methods
    }
}
