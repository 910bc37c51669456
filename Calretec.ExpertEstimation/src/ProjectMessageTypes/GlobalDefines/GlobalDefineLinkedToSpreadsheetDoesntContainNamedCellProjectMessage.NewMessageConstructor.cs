using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.GlobalDefines
{
    public partial class GlobalDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public GlobalDefineLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string defineName, string namedCellDisplayName)
            : base(ProjectMessageSource.ExcelLinkedValuesDiff, ProjectMessageViewAction.None, ProjectMessageTypeResources.GlobalDefineLinkedToSpreadsheetDoesntContainNamedCell.FormatWith(defineName, namedCellDisplayName), null, Guid.Empty, entityName: defineName)
        {
            DefineName = defineName;
            NamedCellDisplayName = namedCellDisplayName;
        }
    }
}
