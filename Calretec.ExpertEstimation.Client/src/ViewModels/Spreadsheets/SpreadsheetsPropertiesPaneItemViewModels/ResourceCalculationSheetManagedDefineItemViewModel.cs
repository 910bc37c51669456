/*
 * Row keyed by a calculation sheet id, its template id and a managed define name, which the
 * command base copies into a resource calculation sheet element.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels
{
    /// <summary>
    /// A managed define of a resource calculation sheet linked to a named cell.
    /// </summary>
    public class ResourceCalculationSheetManagedDefineItemViewModel : SpreadsheetPropertiesItemBaseViewModel
    {
        /// <summary>
        /// Fixes the kind to ResourceCalculationSheetManagedDefine. The sheet id comes before the
        /// template id, and both Guids are stored unchanged.
        /// </summary>
        public ResourceCalculationSheetManagedDefineItemViewModel(string displayName, Guid spreadsheetId, string spreadsheetName, string namedCell, decimal value,
            decimal spreadsheetValue, Guid calculationSheetId, Guid templateId, string managedDefineName)
            : base(SpreadsheetLinkElementType.ResourceCalculationSheetManagedDefine, displayName, spreadsheetId, spreadsheetName, namedCell, value, spreadsheetValue)
        {
            CalculationSheetId = calculationSheetId;
            TemplateId = templateId;
            ManagedDefineName = managedDefineName;
        }

        public Guid CalculationSheetId { get; }

        public Guid TemplateId { get; }

        public string ManagedDefineName { get; }
    }
}
