using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Bits start at 1; None (0) is default(CalculateResourceSellRateMode), no mode set.
    /// </summary>
    [Flags]
    public enum CalculateResourceSellRateMode
    {
        [Description("Sell rates on resources are not used in margin calculations")]
        IgnoreSellRates = 1 << 0,

        [Description("Sell rates on resources contribute to the generation of margin within the project")]
        SellRatesOnResources = 1 << 1,

        /// <summary>
        /// Carries IgnoreMember in addition to its Description, unlike the other two modes.
        /// </summary>
        [Description("Sell rates on resources represent the complete markup applied to the project")]
        [IgnoreMember]
        ExclusivelySellRatesOnResources = 1 << 2,

        /// <summary>
        /// No mode set (older exports); a project always has one of the modes above.
        /// </summary>
        None = 0
    };
}
