/*
 * Reports, at error level, that a direct cost schedule item refers to a user-defined column that
 * is reported as missing. The caller-chosen source, the line number and the column name fill a
 * description resource. The column name is also kept in a readonly field, so both cloning and JSON
 * restore can supply it again. The JSON constructor passes the base fields through by name and
 * assigns that field itself.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    /// <summary>
    /// Listed under the DirectCostSchedule heading.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleItemReferencesMissingUserColumnProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        /// <summary>
        /// Readonly, so only the constructors can set it; outside the formatted text, this is where
        /// the column name is kept.
        /// </summary>
        public readonly string UserDefinedColumn;

        /// <summary>
        /// Leaves UserDefinedColumn null.
        /// </summary>
        public DirectCostScheduleItemReferencesMissingUserColumnProjectMessage()
        { }

        public DirectCostScheduleItemReferencesMissingUserColumnProjectMessage(ProjectMessageSource projectMessageSource,
                                                                               string userDefinedColumn,
                                                                               Guid entityId,
                                                                               int? lineNumber)
            : base(projectMessageSource,
                   ProjectMessageViewAction.Highlight,
                   ProjectMessageTypeResources.DirectCostScheduleItemReferencesMissingUserColumnProjectMessageDescription.FormatWith(lineNumber, userDefinedColumn),
                   string.Empty,
                   entityId,
                   lineNumber,
                   lineNumber.ToString())
        {
            // Kept for CloneProjectMessage, which passes it back into this constructor.
            UserDefinedColumn = userDefinedColumn;
            // Assigns the same value the base call has already received, so LineNumber equals
            // lineNumber either way.
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Json.NET binds userDefinedColumn by name to the serialized field. Because the field is
        /// readonly, the body has to assign it here after the base call.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleItemReferencesMissingUserColumnProjectMessage(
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
            : base(
                  level: level,
                  source: source,
                  viewAction: viewAction,
                  errorMessage: errorMessage,
                  errorDetails: errorDetails,
                  entityId: entityId,
                  lineNumber: lineNumber,
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        { UserDefinedColumn = userDefinedColumn; }

        /// <summary>
        /// Error is the default level for this type.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        /// <summary>
        /// Returns the static value.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Source and the column name are passed back in, so the description is rebuilt with the
        /// same values.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleItemReferencesMissingUserColumnProjectMessage(Source, UserDefinedColumn, EntityId, LineNumber);
    }
}
