/*
 * Row keyed by a matrix template id, a matrix id and a managed define name. The command base
 * copies these, by matching names, into a matrix template element.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A managed define of a matrix item's cost estimate template linked to a named cell.
    /// </summary>
    public class MatrixCostEstimateTemplateManagedDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to MatrixItemCostEstimateTemplateManagedDefine. The template id comes
        /// before the matrix id, and both are Guids, so swapped arguments still compile.
        /// </summary>
        public MatrixCostEstimateTemplateManagedDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid matrixTemplateId, Guid matrixId, string managedDefineName)
            : base(SpreadsheetLinkElementType.MatrixItemCostEstimateTemplateManagedDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            MatrixTemplateId = matrixTemplateId;
            MatrixId = matrixId;
            ManagedDefineName = managedDefineName;
        }

        public Guid MatrixTemplateId { get; }

        public Guid MatrixId { get; }

        public string ManagedDefineName { get; }
    }
}
