/*
 * Flag values for calculation sheet line fields that combine with bitwise OR; for example,
 * Description | Formula is 10.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets
{
    [Flags]
    public enum ResourceCalculationSheetLineFields
    {
        [SupportedInEditions(Editions.All)]
        None = 0,

        [SupportedInEditions(Editions.All)]
        [Description("Line Number")]
        LineNumber = 1,

        /// <summary>
        /// Description and Formula are the only members marked SupportsReplace.
        /// </summary>
        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Description = 2,

        [SupportedInEditions(Editions.All)]
        Value = 4,

        [SupportedInEditions(Editions.All)]
        [SupportsReplace]
        Formula = 8
    }
}
