/*
 * Lists the to-do list fields a search hit can fall in; all four carry SupportsReplace, and
 * EnteredBy gets a spaced Description label.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
    public enum ToDoListSearchResultField
    {
        [SupportsReplace]
        Description = 0,
        [Description("Entered By")]
        [SupportsReplace]
        EnteredBy = 1,
        [SupportsReplace]
        Responsibility = 2,
        [SupportsReplace]
        Comment = 3
    }
}
