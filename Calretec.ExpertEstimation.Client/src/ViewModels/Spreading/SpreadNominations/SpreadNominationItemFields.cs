/*
 * Bit flags for spread nomination item fields, each supported in all editions; values combine by
 * OR, so NominationType with ZeroSellText is 1 | 4 = 5.
 */
using System;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadNominations
{
    [Flags]
    public enum SpreadNominationItemFields
    {
        [SupportedInEditions(Editions.All)]
        None = 0,

        [SupportedInEditions(Editions.All)]
        NominationType = 1 << 0,

        [SupportedInEditions(Editions.All)]
        NominationsValue = 1 << 1,

        [SupportedInEditions(Editions.All)]
        ZeroSellText = 1 << 2,
    }
}
