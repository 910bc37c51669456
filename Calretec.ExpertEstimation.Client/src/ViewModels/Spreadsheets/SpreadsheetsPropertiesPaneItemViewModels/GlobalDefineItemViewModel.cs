/*
 * Row keyed by a global define's name alone, with no id. The command base sends only that name to
 * the server.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A global define linked to a named cell.
    /// </summary>
    public class GlobalDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// The kind is fixed to GlobalDefine. The name is stored as passed, including null.
        /// </summary>
        public GlobalDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, string globalDefineName)
            : base(SpreadsheetLinkElementType.GlobalDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            GlobalDefineName = globalDefineName;
        }

        public string GlobalDefineName { get; }
    }
}
