/*
 * Row carrying the three keys that the command base copies into a direct cost request element:
 * schedule item id, cost estimate id and managed define name.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A managed define of a direct cost schedule item's cost estimate linked to a named cell.
    /// </summary>
    public class DirectCostManagedDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to DirectCostScheduleManagedDefine. The overhead row takes the same
        /// parameters, so which class is built decides which request list the row joins.
        /// </summary>
        public DirectCostManagedDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid costScheduleItemId, Guid costEstimateId, string managedDefineName)
            : base(SpreadsheetLinkElementType.DirectCostScheduleManagedDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            CostScheduleItemId = costScheduleItemId;
            CostEstimateId = costEstimateId;
            ManagedDefineName = managedDefineName;
        }

        public Guid CostScheduleItemId { get; }

        public Guid CostEstimateId { get; }

        public string ManagedDefineName { get; }
    }
}
