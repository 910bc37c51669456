/*
 * Flag values for global define fields, each a distinct power of two so several fields combine
 * into one value; attributes mark edition support and replace support.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines
{
    [Flags]
    public enum GlobalDefineFields
    {
        [SupportedInEditions(Editions.All)]
        None = 0,

        [SupportsReplace]
        [SupportedInEditions(Editions.All)]
        Description = 1,

        [SupportedInEditions(Editions.All)]
        Reference = 2,

        [SupportedInEditions(Editions.All)]
        Value = 4,

        /// <summary>
        /// Name is the only member marked Required, and one of two marked SupportsReplace.
        /// </summary>
        [SupportsReplace]
        [Required]
        [SupportedInEditions(Editions.All)]
        Name = 8,

        [SupportedInEditions(Editions.All)]
        Category = 16
    }
}
