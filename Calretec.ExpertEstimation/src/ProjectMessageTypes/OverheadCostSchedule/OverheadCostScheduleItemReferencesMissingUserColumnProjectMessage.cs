/*
 * Reports an overhead cost schedule line that names a user-defined column, keeping the column name
 * in UserDefinedColumn alongside the base message fields. The caller supplies the source, the text
 * is formatted from the line number and the column name, and the default level is Error. Both
 * constructors set UserDefinedColumn after the base call. The clone rebuilds the message from
 * Source, the column name, EntityId and LineNumber.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleItemReferencesMissingUserColumnProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        #region Public Fields

        /// <summary>
        /// Readonly, so only the constructors can set it. The parameterless constructor leaves it
        /// null.
        /// </summary>
        public readonly string UserDefinedColumn;

        #endregion Public Fields

        #region Constructors

        public OverheadCostScheduleItemReferencesMissingUserColumnProjectMessage()
        {
        }

        /// <summary>
        /// Here the resource is formatted directly with both values, with no nested line text. A
        /// lineNumber of 5 and a column of "Rate" are passed to FormatWith in that order.
        /// </summary>
        public OverheadCostScheduleItemReferencesMissingUserColumnProjectMessage
        (
           ProjectMessageSource projectMessageSource,
           string userDefinedColumn,
           Guid entityId,
           int? lineNumber
        ) : base
            (
                projectMessageSource,
                ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.OverheadCostScheduleItemReferencesMissingUserColumnProjectMessageDescription.FormatWith(lineNumber, userDefinedColumn),
                string.Empty,
                entityId,
                lineNumber,
                lineNumber.ToString()
            )
        {
            UserDefinedColumn = userDefinedColumn;
            LineNumber = lineNumber;
        }

        /// <summary>
        /// userDefinedColumn is bound by name from JSON and stored here, because the base call has
        /// no parameter for it.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleItemReferencesMissingUserColumnProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string userDefinedColumn,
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
            UserDefinedColumn = userDefinedColumn;
        }

        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Error; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// The column name travels with the clone, so its text is formatted again from the same
        /// values.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new OverheadCostScheduleItemReferencesMissingUserColumnProjectMessage
            (
                Source,
                UserDefinedColumn,
                EntityId,
                LineNumber
            );

        #endregion Protected Methods
    }
}
