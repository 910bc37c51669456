namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    /// <summary>
    /// Marks a calculation context whose formulas resolve the functions available in the overhead cost schedule.
    /// </summary>
    public interface IProvideContextForOverheadCostScheduleFunctions
    {
    }
}
