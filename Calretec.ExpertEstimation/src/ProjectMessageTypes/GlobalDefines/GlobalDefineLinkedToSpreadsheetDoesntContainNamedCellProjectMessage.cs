/*
 * Warns that a global define linked to a spreadsheet refers to a named cell that the spreadsheet
 * is reported as not containing. Its only data of its own are the define name and the cell's
 * display name, both readonly and set in a constructor. The JSON constructor passes the base
 * fields through by name and fills both fields, and a clone is built from those two values alone.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.GlobalDefines
{
    [ProjectMessageHeader(ProjectMessageHeading.GlobalDefines)]
    public partial class GlobalDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly; set only in a constructor and read back when cloning.
        /// </summary>
        public readonly string DefineName;
        /// <summary>
        /// The cell's display name, held the same way as DefineName.
        /// </summary>
        public readonly string NamedCellDisplayName;

        /// <summary>
        /// Leaves both fields null.
        /// </summary>
        public GlobalDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage()
        { }

        /// <summary>
        /// Has no lineNumber parameter, because the class derives directly from ProjectMessage
        /// rather than from the line-number base. Json.NET matches these parameter names to the
        /// stored property names.
        /// </summary>
        [JsonConstructor]
        protected GlobalDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(
                                                ProjectMessageLevel level,
                                                ProjectMessageSource source,
                                                ProjectMessageViewAction viewAction,
                                                string errorMessage,
                                                string errorDetails,
                                                Guid entityId,
                                                Guid? childEntityId,
                                                string defineName,
                                                string namedCellDisplayName,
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
            // Assigned after the base call; these are the only fields this type adds.
            DefineName = defineName;
            NamedCellDisplayName = namedCellDisplayName;
        }

        /// <summary>
        /// Warning is the default level for this type.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        /// <summary>
        /// Returns the static value.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Only DefineName and NamedCellDisplayName are passed, so EntityId and the other base
        /// values of this instance do not reach the clone.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new GlobalDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(DefineName, NamedCellDisplayName);
    }
}
