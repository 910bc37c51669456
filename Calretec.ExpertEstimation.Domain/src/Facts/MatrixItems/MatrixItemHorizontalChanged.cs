/*
 * Records a new horizontal value for a matrix item, with an optional client id. Every property is
 * get-only and is set only by the second constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemHorizontalChanged : ProjectRelatedFact
    {
        /// <summary>
        /// Shorter form for callers with no client: it chains with a null client id, so ClientId
        /// ends up null.
        /// </summary>
        public MatrixItemHorizontalChanged(Guid projectId, Guid matrixId, Guid matrixItemId, int horizontal) :
            this(projectId, null, matrixId, matrixItemId, horizontal)
        { }

        public MatrixItemHorizontalChanged(Guid projectId, int? clientId, Guid matrixId, Guid matrixItemId, int horizontal) : base(projectId)
        {
            ClientId = clientId;
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            Horizontal = horizontal;
        }

        public int? ClientId { get; }
        public Guid MatrixId { get; }
        public Guid MatrixItemId { get; }
        public int Horizontal { get; }
    }
}
