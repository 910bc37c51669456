/*
 * Creates properties pane link item view models for a set of spreadsheet ids.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels;

namespace Calretec.ExpertEstimation.Client.HelperServices.Spreadsheets
{
    public interface ISpreadsheetLinkItemLoader : IHelperService
    {
        IEnumerable<SpreadsheetPropertiesItemBaseViewModel> CreateLinkItemsForSpreadsheets(IEnumerable<System.Guid> spreadsheetIds);
    }
}
