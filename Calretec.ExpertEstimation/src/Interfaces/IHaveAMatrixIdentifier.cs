/*
 * Exposes a settable matrix item identifier.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveAMatrixIdentifier
    {
        MatrixItemIdentifier MatrixItemIdentifier { get; set; }
    }
}
