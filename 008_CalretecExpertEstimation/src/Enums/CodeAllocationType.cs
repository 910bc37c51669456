using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// No explicit values, so CostAndIncome is 0 and is the default.
    /// </summary>
    public enum CodeAllocationType
    {
        [Description("Cost And Income")] CostAndIncome,
        [Description("Cost")] Cost,
        [Description("Income")] Income
    }
}
