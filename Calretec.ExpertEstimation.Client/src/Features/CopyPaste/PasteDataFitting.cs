using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public static class PasteDataFitting
    {
        /// <summary>
        /// Fits pasted single-column values to the selected rows: one value is repeated for every
        /// selected row (fill); several values are kept as they are, one per row in order (extra
        /// values or rows are left to the caller).
        /// </summary>
        public static string[] FitPasteDataFor<T>(this IEnumerable<T> targets, string[] rows)
        {
            var targetCount = targets?.Count() ?? 0;
            if (rows != null && rows.Length == 1 && targetCount > 1)
            {
                return Enumerable.Repeat(rows[0], targetCount).ToArray();
            }

            return rows ?? new string[0];
        }
    }
}
