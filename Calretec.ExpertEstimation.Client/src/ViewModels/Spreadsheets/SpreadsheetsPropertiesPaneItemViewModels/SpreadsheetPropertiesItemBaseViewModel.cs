using System;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// One row of the spreadsheets properties pane: an element of the estimate whose value is
    /// linked to a named cell of a spreadsheet. Subclasses carry the ids the server needs to find
    /// the element again (sync, substitution).
    /// </summary>
    public abstract class SpreadsheetPropertiesItemBaseViewModel : PropertyChangedBase, ISpreadsheetPropertiesItem
    {
        protected SpreadsheetPropertiesItemBaseViewModel(SpreadsheetLinkElementType type, string displayName, Guid spreadsheetId,
            string spreadsheetName, string namedCell, decimal value, decimal spreadsheetValue)
        {
            Type = type;
            DisplayName = displayName;
            SpreadsheetId = spreadsheetId;
            SpreadsheetName = spreadsheetName;
            NamedCell = namedCell;
            Value = value;
            SpreadsheetValue = spreadsheetValue;
        }

        public SpreadsheetLinkElementType Type { get; }

        public string DisplayName { get; }

        /// <summary>
        /// The spreadsheet the element is linked to.
        /// </summary>
        public Guid SpreadsheetId { get; }

        public string SpreadsheetName { get; }

        public string NamedCell { get; }

        public decimal Value { get; }

        public decimal SpreadsheetValue { get; }

        /// <summary>
        /// The element's value differs from the linked cell's value.
        /// </summary>
        public bool RequiresSync => Value != SpreadsheetValue;
    }
}
