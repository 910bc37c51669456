/*
 * Exposes the parent's quantity as a non-nullable decimal.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveParentWithQuantity
    {
        decimal ParentQuantity { get; }
    }
}
