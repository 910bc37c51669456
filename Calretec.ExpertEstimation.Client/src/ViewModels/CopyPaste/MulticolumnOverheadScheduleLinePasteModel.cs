using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste
{
    /// <summary>
    /// Pasted overhead cost schedule lines: besides the item fields, columns can be mapped to the
    /// schedule's user columns (by name) and to resource properties, which update resources
    /// before the lines are pasted.
    /// </summary>
    public class MulticolumnOverheadScheduleLinePasteModel : MulticolumnPasteModel
    {
        public delegate MulticolumnOverheadScheduleLinePasteModel ModelFactory(IReadOnlyDictionary<Guid, string> userColumnNamesById);

        public MulticolumnOverheadScheduleLinePasteModel(IReadOnlyDictionary<Guid, string> userColumnNamesById)
        {
            UserColumnNamesById = userColumnNamesById ?? new Dictionary<Guid, string>();
        }

        public IReadOnlyDictionary<Guid, string> UserColumnNamesById { get; }

        /// <summary>
        /// True when a column is mapped to a resource property.
        /// </summary>
        public bool ContainsResourceUpdates =>
            Columns.Any(c => Enum.GetNames(typeof(SpecialPasteResourceProperties)).Contains(c.FieldName));

        public override IReadOnlyList<string> GetAvailableFieldNames(IEnumerable<Type> fieldTypes)
        {
            var names = base.GetAvailableFieldNames(fieldTypes).ToList();
            names.AddRange(UserColumnNamesById.Values.Where(n => !string.IsNullOrEmpty(n) && !names.Contains(n)));
            return names;
        }
    }
}
