using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.Matrices
{
    /// <summary>
    /// Opens the matrix detail screen of a matrix with one of its items highlighted (e.g. the
    /// matrix item of a cost estimate line).
    /// </summary>
    public class MatrixDetailActivationContext : IHighlightByIdActivationContext
    {
        public MatrixDetailActivationContext(Guid matrixId, Guid matrixItemId)
        {
            MatrixId = matrixId;
            Id = matrixItemId;
        }

        public Guid MatrixId { get; }

        /// <summary>
        /// The matrix item to highlight.
        /// </summary>
        public Guid Id { get; }
    }
}
