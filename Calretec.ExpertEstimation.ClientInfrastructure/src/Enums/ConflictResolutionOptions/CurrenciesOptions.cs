/*
 * When currencies differ on paste, keeps either the project's currencies or the pasted ones, or
 * asks. AlwaysAsk is value 0 and so the default.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum CurrenciesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Currencies")]
        KeepProjectCurrencies,
        [Description("Keep pasted Currencies")]
        KeepPastedCurrencies
    }
}
