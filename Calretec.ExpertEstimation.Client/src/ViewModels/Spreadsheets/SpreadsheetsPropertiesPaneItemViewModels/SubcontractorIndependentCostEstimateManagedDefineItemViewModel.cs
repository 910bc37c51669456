/*
 * Row keyed by subcontractor, subcontractor comparison and managed define name. The item variant
 * takes a comparison item id in place of the comparison id, and the command base keeps the two
 * kinds in separate lists.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A managed define of a subcontractor comparison's independent cost estimate linked to a named cell.
    /// </summary>
    public class SubcontractorIndependentCostEstimateManagedDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to SubcontractorIndependentManagedDefine. Value and spreadsheetValue go
        /// to the base unchanged, so value 3 against a cell value of 4 makes RequiresSync true.
        /// </summary>
        public SubcontractorIndependentCostEstimateManagedDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid subcontractorId, Guid subcontractorComparisonId, string managedDefineName)
            : base(SpreadsheetLinkElementType.SubcontractorIndependentManagedDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            SubcontractorId = subcontractorId;
            SubcontractorComparisonId = subcontractorComparisonId;
            ManagedDefineName = managedDefineName;
        }

        public Guid SubcontractorId { get; }

        public Guid SubcontractorComparisonId { get; }

        public string ManagedDefineName { get; }
    }
}
