namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    /// <summary>
    /// Marks a calculation context whose formulas resolve the functions available in the overhead cost schedule escalation.
    /// </summary>
    public interface IProvideContextForOverheadCostScheduleEscalationFunctions
    {
    }
}
