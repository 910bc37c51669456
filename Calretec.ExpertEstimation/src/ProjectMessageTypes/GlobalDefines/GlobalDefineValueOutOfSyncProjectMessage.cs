/*
 * Warns that a global define's value differs from the value in its linked spreadsheet cell. It
 * holds the define name and value, together with the cell's display name and the cell's value. The
 * JSON constructor restores all four readonly fields after the base call, and cloning builds a new
 * message from the same four values. Only the spreadsheet side is nullable.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.GlobalDefines
{
    [ProjectMessageHeader(ProjectMessageHeading.GlobalDefines)]
    public partial class GlobalDefineValueOutOfSyncProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly name of the define, set in a constructor.
        /// </summary>
        public readonly string DefineName;
        /// <summary>
        /// The define's own value; never null, unlike SpreadsheetValue.
        /// </summary>
        public readonly decimal DefineValue;
        /// <summary>
        /// Display name of the spreadsheet cell the define is compared with.
        /// </summary>
        public readonly string NamedCellDisplayName;
        /// <summary>
        /// Nullable, so a message can be held even when no cell value is given.
        /// </summary>
        public readonly decimal? SpreadsheetValue;

        /// <summary>
        /// Leaves the text fields null and DefineValue at zero.
        /// </summary>
        public GlobalDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// Json.NET binds each value by parameter name. A null spreadsheetValue binds as null
        /// because the parameter is decimal?.
        /// </summary>
        [JsonConstructor]
        protected GlobalDefineValueOutOfSyncProjectMessage(
                                                ProjectMessageLevel level,
                                                ProjectMessageSource source,
                                                ProjectMessageViewAction viewAction,
                                                string errorMessage,
                                                string errorDetails,
                                                Guid entityId,
                                                Guid? childEntityId,
                                                string defineName,
                                                decimal defineValue,
                                                string namedCellDisplayName,
                                                decimal? spreadsheetValue,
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
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        {
            // Assigned in the body because readonly fields can only be set in a constructor.
            DefineName = defineName;
            DefineValue = defineValue;
            NamedCellDisplayName = namedCellDisplayName;
            SpreadsheetValue = spreadsheetValue;
        }

        /// <summary>
        /// Warning is the default level.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        /// <summary>
        /// Returns the static default.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Carries the four values only, so the base fields of this instance, such as EntityId, are
        /// not passed to the clone.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new GlobalDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue);
    }
}
