/*
 * Lists the take-off calculation sheet fields a search hit can fall in, each marked
 * SupportsReplace.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums.Search
{
    public enum TakeOffCalculationSheetSearchResultField
    {
        [SupportsReplace]
        Comment = 0,
        [SupportsReplace]
        Formula = 1,
        [SupportsReplace]
        Define = 2
    }
}
