namespace Calretec.ExpertEstimation.ClientInfrastructure.Converters
{
    /// <summary>
    /// Names the kind of figure whose displayed decimals are looked up in the user's
    /// DisplayRoundings (see DisplayRoundingsExtensions.GetDisplayRoundingDecimals).
    /// </summary>
    public enum RoundingConverterProperty
    {
        /// <summary>
        /// Metric results (the metric total rounding).
        /// </summary>
        MetricResults,
    }
}
