/*
 * Adds only the resource id to the shared row fields. The command base copies that id into the
 * base-rate request element.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// The base rate of a resource linked to a named cell.
    /// </summary>
    public class BaseResourceBaseRateItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// The link kind is fixed to BaseResourceBaseRate here, so this row cannot be built with
        /// another kind.
        /// </summary>
        public BaseResourceBaseRateItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid resourceId)
            : base(SpreadsheetLinkElementType.BaseResourceBaseRate, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            ResourceId = resourceId;
        }

        public Guid ResourceId { get; }
    }
}
