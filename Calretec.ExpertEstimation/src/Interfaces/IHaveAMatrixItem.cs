/*
 * Adds a readable description alongside the matrix item identifier.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveAMatrixItem : IHaveAMatrixIdentifier
    {
        string MatrixItemIdentifierDescription { get; }
    }
}
