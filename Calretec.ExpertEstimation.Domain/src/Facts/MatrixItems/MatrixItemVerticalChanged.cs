/*
 * Records a new vertical value for a matrix item, with an optional client id. Every property is
 * get-only and is set only by the second constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemVerticalChanged : ProjectRelatedFact
    {
        /// <summary>
        /// Shorter form for callers with no client: it chains with a null client id, so ClientId
        /// ends up null.
        /// </summary>
        public MatrixItemVerticalChanged(Guid projectId, Guid matrixId, Guid matrixItemId, int vertical) :
            this(projectId, null, matrixId, matrixItemId, vertical)
        { }

        public MatrixItemVerticalChanged(Guid projectId, int? clientId, Guid matrixId, Guid matrixItemId, int vertical) : base(projectId)
        {
            ClientId = clientId;
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            Vertical = vertical;
        }

        public int? ClientId { get; }
        public Guid MatrixId { get; }
        public Guid MatrixItemId { get; }
        public int Vertical { get; }
    }
}
