/*
 * Bit flags for take-off line fields, all supported in every edition. Attributes mark Comment,
 * Formula, Define and Unit as supporting replace, give display names, and list synonyms for
 * Define. Values combine by OR, for example Formula | Unit = 2 | 32 = 34.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Collection;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    [Flags]
    public enum TakeOffLineFields
    {
        [SupportedInEditions(Editions.All)]
        None = 0,

        [SupportedInEditions(Editions.All)]
        [Description("Comment")]
        [SupportsReplace]
        Comment = 1 << 0,

        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Formula = 1 << 1,

        [SupportedInEditions(Editions.All)]
        [Synonyms(new[] { "Define Name", "Def" })]
        [SupportsReplace]
        Define = 1 << 2,

        /// <summary>
        /// This is the only member marked as a collection and excluded from special paste.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        [Description("Take Off Attribute")]
        [EnumMember]
        [Collection]
        [ExcludeFromSpecialPaste]
        TakeOffAttribute = 1 << 3,

        [SupportedInEditions(Editions.All)]
        [Description("Line Number")]
        LineNumber = 1 << 4,

        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        [Description("Unit")]
        Unit = 1 << 5,
    }
}
