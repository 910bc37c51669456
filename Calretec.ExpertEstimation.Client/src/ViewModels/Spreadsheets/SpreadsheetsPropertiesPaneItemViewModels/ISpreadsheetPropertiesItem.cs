namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// Represents a spreadsheet item picked from the table of contents.
    /// </summary>
    public interface ISpreadsheetPropertiesItem
    {
        /// <summary>
        /// Spreadsheet link type.
        /// </summary>
        SpreadsheetLinkElementType Type { get; }

        /// <summary>
        /// Display name. (Module name/table name/item name). Displayed in properties pane and/or tooltip
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Spreadsheet named cell reference to set the value
        /// </summary>
        string NamedCell { get; }

        /// <summary>
        /// Target spreadsheet name
        /// </summary>
        string SpreadsheetName { get; }

        /// <summary>
        /// Current value read from the Estimate
        /// </summary>
        decimal Value { get; }

        /// <summary>
        /// Current value read from the linked spreadsheet
        /// </summary>
        decimal SpreadsheetValue { get; }

        /// <summary>
        /// Flag indicating whether the data needs to be updated/synced in the spreadsheet
        /// </summary>
        bool RequiresSync { get; }
    }
}
