using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common
{
    /// <summary>
    /// Upper-cases pasted resource names, for projects that enforce upper-case resource names.
    /// </summary>
    public static class ResourceClipboardDataUpdater
    {
        public static void ResourceClipboardModelNamesToUpper(IEnumerable<ResourceClipboardModel> resources)
        {
            foreach (var resource in resources ?? Enumerable.Empty<ResourceClipboardModel>())
            {
                resource.Name = resource.Name?.ToUpper();
            }
        }

        /// <summary>
        /// The cells of the column pasted into the given field.
        /// </summary>
        public static void ResourceNamePasteColumnsToUpper(string fieldName, IEnumerable<ColumnPasteModel> columns)
        {
            foreach (var cell in (columns ?? Enumerable.Empty<ColumnPasteModel>()).Where(c => c.FieldName == fieldName).SelectMany(c => c.Cells))
            {
                cell.Data = cell.Data?.ToUpper();
            }
        }

        /// <summary>
        /// Upper-cases the pasted values in place.
        /// </summary>
        public static void ModifyValuesToUpper(string[] values)
        {
            if (values == null)
            {
                return;
            }

            for (var i = 0; i < values.Length; i++)
            {
                values[i] = values[i]?.ToUpper();
            }
        }
    }
}
