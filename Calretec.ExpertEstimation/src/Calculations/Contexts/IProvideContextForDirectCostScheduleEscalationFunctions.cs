namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    /// <summary>
    /// Marks a calculation context whose formulas resolve the functions available in the direct cost schedule escalation.
    /// </summary>
    public interface IProvideContextForDirectCostScheduleEscalationFunctions
    {
    }
}
