namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    /// <summary>
    /// Marks a calculation context whose formulas resolve the functions available in the take off.
    /// </summary>
    public interface IProvideContextForTakeOffFunctions
    {
    }
}
