namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// The calculated result of an entity of type <typeparamref name="T"/>.
    /// </summary>
    public interface ICalculationResult<out T> : IEntity
    {
    }
}
