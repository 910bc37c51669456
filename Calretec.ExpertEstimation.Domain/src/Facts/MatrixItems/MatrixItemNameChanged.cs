/*
 * Records a matrix item's new name, with an optional client id. The name is kept in
 * MatrixItemName, and every setter is private.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemNameChanged : ProjectRelatedFact
    {
        /// <summary>
        /// Chains to the full constructor with a null client id, so callers without one still get a
        /// complete fact.
        /// </summary>
        public MatrixItemNameChanged(Guid projectId, Guid matrixId, Guid matrixItemId, string name) : this(projectId, null, matrixId, matrixItemId, name)
        { }

        public MatrixItemNameChanged(Guid projectId, int? clientId, Guid matrixId, Guid matrixItemId, string name) : base(projectId)
        {
            MatrixId = matrixId;
            ClientId = clientId;
            MatrixItemId = matrixItemId;
            MatrixItemName = name;
        }

        public int? ClientId { get; private set; }
        public Guid MatrixId { get; private set; }
        public Guid MatrixItemId { get; private set; }
        public string MatrixItemName { get; private set; }
    }
}
