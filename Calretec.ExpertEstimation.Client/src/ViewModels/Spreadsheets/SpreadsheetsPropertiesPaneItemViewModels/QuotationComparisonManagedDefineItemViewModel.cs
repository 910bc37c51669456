/*
 * Row keyed by quotation comparison, quoter and managed define name. The command base copies all
 * three into a quotation comparison element, so one row exists per quoter.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A managed define of a quotation comparison's independent cost estimate (per quoter) linked to a named cell.
    /// </summary>
    public class QuotationComparisonManagedDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to QuotationComparisonIndependentCostEstimateManagedDefine. The quoter id
        /// follows the comparison id, and both are Guids, so argument order matters.
        /// </summary>
        public QuotationComparisonManagedDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid quotationComparisonId, Guid quoterId, string managedDefineName)
            : base(SpreadsheetLinkElementType.QuotationComparisonIndependentCostEstimateManagedDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            QuotationComparisonId = quotationComparisonId;
            QuoterId = quoterId;
            ManagedDefineName = managedDefineName;
        }

        public Guid QuotationComparisonId { get; }

        public Guid QuoterId { get; }

        public string ManagedDefineName { get; }
    }
}
