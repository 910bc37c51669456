/*
 * Flag values for template calendar line fields, with edition, display, special paste and
 * collection attributes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Collection;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars
{
    [Flags]
    public enum TemplateCalendarLineFields
    {
        [SupportedInEditions(Editions.All)]
        None = 0,

        [SupportedInEditions(Editions.All)]
        [Description("Line Number")]
        LineNumber = 0x1,

        /// <summary>
        /// Marked as a collection and excluded from special paste, unlike LineNumber; LineNumber |
        /// PenaltyRateClassification is 0x9.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        [Description("Penalty Rate Classification")]
        [ExcludeFromSpecialPaste]
        [Collection]
        PenaltyRateClassification = 0x8
    }
}
