using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.GlobalDefines
{
    public partial class GlobalDefineValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public GlobalDefineValueOutOfSyncProjectMessage(string defineName, decimal defineValue, string namedCellDisplayName, decimal? spreadsheetValue)
            : base(ProjectMessageSource.ExcelLinkedValuesDiff, ProjectMessageViewAction.None, ProjectMessageTypeResources.GlobalDefineValueOutOfSync.FormatWith(defineName, defineValue, namedCellDisplayName, spreadsheetValue), null, Guid.Empty, entityName: defineName)
        {
            DefineName = defineName;
            DefineValue = defineValue;
            NamedCellDisplayName = namedCellDisplayName;
            SpreadsheetValue = spreadsheetValue;
        }
    }
}
