/*
 * Pastes one column of text into a single field of the selected to-do items, overwriting values in
 * place. Rows are parsed without the header and fitted to the targets, every value is checked
 * against the field, and values are then written in order by reflection.
 */
using System;
using System.Linq;
using System.Reflection;

using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.CopyPasteStrategies
{
    [PasteStrategy(ClipboardDataFormats.SingleColumnMultipleRow)]
    public class PasteSingleColumnMultipleRow : PasteStrategy<PasteData<TodoListItemViewModel>>
    {
        public override void Paste(Guid lockScope, PasteData<TodoListItemViewModel> pasteData)
        {
            var rowsWithoutHeader = CsvParsing.ParseCsv(pasteData.ClipboardText, pasteData.Format).ParsedRowsWithoutHeader;

            if (rowsWithoutHeader.IsNullOrEmpty())
            {
                // An empty paste becomes one empty string, so empty clipboard text still yields a
                // value to fit and assign.
                rowsWithoutHeader = [""];
            }

            var targetItems = pasteData.Targets.ToArray();

            rowsWithoutHeader = targetItems.FitPasteDataFor(rowsWithoutHeader);

            // Every row is validated before any write, so one unassignable value aborts the whole
            // paste with no partial update.
            if (!rowsWithoutHeader.All(d => AssignmentInspector.CanAssignDataToTargetField(typeof(TodoListItemViewModel), pasteData.Field, d, null)))
            {
                throw new ExpertEstimationException("Clipboard data is not valid for the selected column.");
            }

            // Math.Min caps the loop at the shorter of the two sequences, so surplus rows or
            // surplus targets after fitting are ignored.
            for (var i = 0; i < Math.Min(targetItems.Count(), rowsWithoutHeader.Count()); i++)
            {
                var targetItem = targetItems[i];
                var sourceData = rowsWithoutHeader[i];

                // Field is a property name looked up on the item's runtime type; ConvertIt turns
                // the row text into that property's type.
                var property = targetItem.GetType().GetProperty(pasteData.Field);
                property.SetValue(targetItem, ConvertIt.To(property.PropertyType, sourceData));
            }
        }
    }
}
