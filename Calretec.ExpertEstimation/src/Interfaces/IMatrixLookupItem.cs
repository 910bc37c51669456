/*
 * Identifiable item that exposes a read-only matrix item identifier.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IMatrixLookupItem : IIdentifiable
    {
        MatrixItemIdentifier MatrixItemIdentifier { get; }
    }
}
