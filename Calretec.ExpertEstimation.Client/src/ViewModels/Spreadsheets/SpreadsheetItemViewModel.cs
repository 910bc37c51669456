/*
 * Read-only grid row that reads the spreadsheet data model on every access, so its id, name,
 * comment and numeric-named-cells flag always show the model's current values.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets
{
    /// <summary>
    /// One row of the spreadsheets grid, over the spreadsheet's data model.
    /// </summary>
    public class SpreadsheetItemViewModel : PropertyChangedBase, IIdentifiable
    {
        public SpreadsheetItemViewModel(SpreadsheetDataModel model)
        {
            // A null model is rejected up front, so the pass-through properties can read Model
            // without checks.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public SpreadsheetDataModel Model { get; }

        public Guid Id => Model.Id;

        public string SpreadsheetName => Model.Name;

        public string Comments => Model.Comment;

        public bool SpreadsheetsShowNumericNamedCellsOnly => Model.ShowNumericNamedCellsOnly;
    }
}
