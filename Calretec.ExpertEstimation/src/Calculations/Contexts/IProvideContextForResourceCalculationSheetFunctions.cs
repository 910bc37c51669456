namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    /// <summary>
    /// Marks a calculation context whose formulas resolve the functions available in the resource calculation sheet.
    /// </summary>
    public interface IProvideContextForResourceCalculationSheetFunctions
    {
    }
}
