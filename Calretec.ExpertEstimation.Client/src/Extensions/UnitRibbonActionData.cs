namespace Calretec.ExpertEstimation.Client.Extensions
{
    /// <summary>
    /// Tag of a unit summary column the units ribbon drop-down added to a grid: the unit and
    /// whether the column shows the unit's rate rather than its quantity.
    /// </summary>
    public class UnitRibbonActionData
    {
        public UnitRibbonActionData(string unit, bool isRate)
        {
            Unit = unit;
            IsRate = isRate;
        }

        public string Unit { get; }

        public bool IsRate { get; }
    }
}
