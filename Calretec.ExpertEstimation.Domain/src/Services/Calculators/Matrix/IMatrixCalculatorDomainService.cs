namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Matrix
{
    /// <summary>
    /// Calculates the matrix items of a project.
    /// </summary>
    public interface IMatrixCalculatorDomainService
    {
    }
}
