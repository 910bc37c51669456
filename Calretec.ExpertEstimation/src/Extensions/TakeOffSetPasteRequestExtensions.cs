using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Name mappings of pasted take-off sets, for rewriting formulas that refer to them.
    /// </summary>
    public static class TakeOffSetPasteRequestExtensions
    {
        /// <summary>
        /// Maps each copied take-off set's reference name to the reference it is pasted under, both
        /// upper-cased like the define mappings they are merged with. Requests without a take-off set
        /// or a reference are skipped; a repeated old reference keeps the last mapping.
        /// </summary>
        public static Dictionary<string, string> GetOldToNewMapping(this IEnumerable<TakeOffSetPasteRequest> requests)
        {
            var mapping = new Dictionary<string, string>();
            if (requests == null)
                return mapping;

            foreach (var request in requests)
            {
                if (string.IsNullOrEmpty(request?.TakeOffSet?.ReferenceName) || string.IsNullOrEmpty(request.PastedReference))
                    continue;

                mapping[request.TakeOffSet.ReferenceName.ToUpperInvariant()] = request.PastedReference.ToUpperInvariant();
            }

            return mapping;
        }
    }
}
