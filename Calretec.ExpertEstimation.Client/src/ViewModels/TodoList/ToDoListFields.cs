/*
 * Bit flags for to-do list fields, each supported in all editions; values combine by OR, for
 * example DateEntered | Priority = 1 | 64 = 65. Description, EnteredBy, Responsibility and Comment
 * are marked as supporting replace, and some members carry a Description with display text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList
{
    [Flags]
    public enum ToDoListFields
    {
        [SupportedInEditions(Editions.All)]
        None = 0,

        /// <summary>
        /// DateEntered is the only member marked Required by DataAnnotations.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        [Required]
        [Description("Date Entered")]
        DateEntered = 1 << 0,

        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Description = 1 << 1,

        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        [Description("Entered By")]
        EnteredBy = 1 << 2,

        [SupportedInEditions(Editions.All)]
        [Description("Required By Date")]
        RequiredByDate = 1 << 3,

        [SupportedInEditions(Editions.All)]
        [Description("Completion Date")]
        CompletionDate = 1 << 4,

        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Responsibility = 1 << 5,

        [SupportedInEditions(Editions.All)]
        Priority = 1 << 6,

        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Comment = 1 << 7,
    }
}
