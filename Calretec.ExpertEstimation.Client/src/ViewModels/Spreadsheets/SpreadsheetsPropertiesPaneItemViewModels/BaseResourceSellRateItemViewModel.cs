/*
 * Same shape as the base-rate row. Only the fixed link kind and the class, which the command base
 * filters on, tell the two apart.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// The sell rate of a resource linked to a named cell.
    /// </summary>
    public class BaseResourceSellRateItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to BaseResourceSellRate. Value and spreadsheetValue pass unchanged to the
        /// base, where RequiresSync compares them.
        /// </summary>
        public BaseResourceSellRateItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid resourceId)
            : base(SpreadsheetLinkElementType.BaseResourceSellRate, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            ResourceId = resourceId;
        }

        public Guid ResourceId { get; }
    }
}
