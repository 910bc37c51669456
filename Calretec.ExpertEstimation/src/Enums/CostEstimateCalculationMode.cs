using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// The explicit values fix each mode's number, so reordering the members does not change what
    /// is stored.
    /// </summary>
    public enum CostEstimateCalculationMode
    {
        [Description("Quantity")] Quantity = 0,
        [Description("Production")] Production = 1,
        [Description("Time")] Time = 2,
        /// <summary>
        /// No line is in this mode: it stands for a set of lines whose modes differ (reports).
        /// </summary>
        [Description("Mixed")] Mixed = 3
    }
}
