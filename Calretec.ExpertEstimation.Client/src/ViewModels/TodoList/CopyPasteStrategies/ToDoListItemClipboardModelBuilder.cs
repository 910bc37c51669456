using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.CopyPasteStrategies;

public class ToDoListItemClipboardModelBuilder
{
    private static readonly IDictionary<ToDoListFields, PropertyInfo> _clipboardPropertiesByField =
        typeof(ToDoListItemClipboardModel).GetProperties()
                                             .Select(p =>
                                                     {
                                                         if (Enum.TryParse<ToDoListFields>(p.Name, out var field))
                                                         {
                                                             return new
                                                             {
                                                                 Property = p, MapToField = field
                                                             };
                                                         }

                                                         // Null marks a property with no matching field and
                                                         // is dropped by WithoutNullElements before the
                                                         // dictionary is built.
                                                         return null;
                                                     }).WithoutNullElements()
                                             .ToDictionary(k => k.MapToField, v => v.Property);

    /// <summary>
    /// A lazy iterator: nothing runs until it is enumerated, and with no columns it yields no
    /// items.
    /// </summary>
    public IEnumerable<ToDoListItemClipboardModel> BuildFrom(MulticolumnPasteModel model)
    {
        if (!model.Columns.Any())
        {
            yield break;
        }

        // Set all fields
        var firstColumnRowCount = model.Columns[0].Cells.Count;

        // The row count comes from the first column, and every column is read at the same
        // rowIndex, so each needs at least as many cells; a first column of 4 cells gives 4 items.
        for (var rowIndex = 0; rowIndex < firstColumnRowCount; rowIndex++)
        {
            var exportModel = new ToDoListItemClipboardModel();

            // Set this model's properties for this row.
            model.Columns.Where(c => (ToDoListFields)Enum.Parse(typeof(ToDoListFields), c.FieldName) != ToDoListFields.None)
                 .ForEach(c => { SetField((ToDoListFields)Enum.Parse(typeof(ToDoListFields), c.FieldName), exportModel, c.Cells[rowIndex].Data); });


            yield return exportModel;
        }
    }

    /// <summary>
    /// Throws for a field without a same-named clipboard property. A null conversion result leaves
    /// the property at its current value instead of writing null.
    /// </summary>
    private void SetField(ToDoListFields field, ToDoListItemClipboardModel model, string value)
    {
        if (!_clipboardPropertiesByField.ContainsKey(field))
        {
            throw new InvalidOperationException($"Cannot map To Do List Item field {field}");
        }

        var pi = _clipboardPropertiesByField[field];

        var convertedValue = ConvertIt.To(pi.PropertyType, value);

        if (convertedValue != null)
        {
            pi.SetValue(model, convertedValue);
        }
    }
}
