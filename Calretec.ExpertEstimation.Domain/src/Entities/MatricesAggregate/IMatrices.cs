namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate
{
    /// <summary>
    /// The matrices of a project.
    /// </summary>
    public interface IMatrices
    {
    }
}
