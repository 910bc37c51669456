/*
 * Lists the take-off set fields a search hit can fall in; all three carry SupportsReplace, with
 * explicit values.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
    public enum TakeOffSetSearchResultField
    {
        [SupportsReplace]
        Name = 0,
        [SupportsReplace]
        Description = 1,
        [Description("Reference Name")]
        [SupportsReplace]
        ReferenceName = 2
    }
}
