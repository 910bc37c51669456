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
        [Description("Time")] Time = 2
    }
}
