/*
 * Fact recording a matrix rename, optionally tagged with a client id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixNameChanged : ProjectRelatedFact
    {
        /// <summary>
        /// This shorter overload chains to the full constructor with a null ClientId.
        /// </summary>
        public MatrixNameChanged(Guid projectId, IMatrix matrix) : this(projectId, null, matrix)
        {

        }

        public MatrixNameChanged(Guid projectId, int? clientId, IMatrix matrix) : base(projectId)
        {
            ClientId = clientId;
            Matrix = matrix;
        }

        public int? ClientId { get; private set; }
        /// <summary>
        /// Typed as IMatrix, unlike the concrete Matrix class used by the sibling matrix facts.
        /// </summary>
        public IMatrix Matrix { get; private set; }
    }
}
