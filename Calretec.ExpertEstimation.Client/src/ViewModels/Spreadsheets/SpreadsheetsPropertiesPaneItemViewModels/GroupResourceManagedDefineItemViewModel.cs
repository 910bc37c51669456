/*
 * Row identifying a managed define through the group resource and the cost estimate that owns it.
 * The command base copies all three keys into a group resource element.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A managed define of a group resource's cost estimate linked to a named cell.
    /// </summary>
    public class GroupResourceManagedDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to GroupResourceManagedDefine. Decimal equality ignores trailing zeros,
        /// so value 10.5 and spreadsheetValue 10.50 make RequiresSync false.
        /// </summary>
        public GroupResourceManagedDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid resourceId, Guid costEstimateId, string managedDefineName)
            : base(SpreadsheetLinkElementType.GroupResourceManagedDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            ResourceId = resourceId;
            CostEstimateId = costEstimateId;
            ManagedDefineName = managedDefineName;
        }

        public Guid ResourceId { get; }

        public Guid CostEstimateId { get; }

        public string ManagedDefineName { get; }
    }
}
