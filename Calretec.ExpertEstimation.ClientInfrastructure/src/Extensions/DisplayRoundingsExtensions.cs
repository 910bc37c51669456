/*
 * Looks up how many decimals the user chose in the display rounding options for a given kind of
 * figure; metric results are the only kind with a mapping, and they read the MetricTotal setting.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Converters;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class DisplayRoundingsExtensions
    {
        /// <summary>
        /// The number of decimals the user chose for the given kind of figure.
        /// </summary>
        public static int GetDisplayRoundingDecimals(this DisplayRoundings displayRoundings, RoundingConverterProperty property)
        {
            switch (property)
            {
                case RoundingConverterProperty.MetricResults:
                    return displayRoundings.MetricTotal;
                default:
                    // Any other kind throws ArgumentOutOfRangeException rather than falling back
                    // to a default decimal count.
                    throw new ArgumentOutOfRangeException(nameof(property), property, null);
            }
        }
    }
}
