/*
 * Row keyed by subcontractor, subcontractor comparison item and managed define name. The command
 * base copies these into a subcontractor item element, separate from the comparison-level rows.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A managed define of a subcontractor comparison item's cost estimate linked to a named cell.
    /// </summary>
    public class SubcontractorItemCostEstimateManagedDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to SubcontractorItemManagedDefine. The subcontractor id comes before the
        /// comparison item id, and both are Guids, so argument order matters.
        /// </summary>
        public SubcontractorItemCostEstimateManagedDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid subcontractorId, Guid subcontractorComparisonItemId, string managedDefineName)
            : base(SpreadsheetLinkElementType.SubcontractorItemManagedDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            SubcontractorId = subcontractorId;
            SubcontractorComparisonItemId = subcontractorComparisonItemId;
            ManagedDefineName = managedDefineName;
        }

        public Guid SubcontractorId { get; }

        public Guid SubcontractorComparisonItemId { get; }

        public string ManagedDefineName { get; }
    }
}
