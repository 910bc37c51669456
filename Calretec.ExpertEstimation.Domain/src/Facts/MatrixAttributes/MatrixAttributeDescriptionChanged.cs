/*
 * Fact recording a matrix attribute's new description, identified by the attribute id and the
 * matrix id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixAttributeDescriptionChanged : ProjectRelatedFact
    {
        public MatrixAttributeDescriptionChanged(Guid projectId, Guid matrixAttributeId, string description, Guid matrixId) :
            base (projectId)
        {
            MatrixAttributeId = matrixAttributeId;
            Description = description;
            MatrixId = matrixId;
        }

        public Guid MatrixAttributeId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Get-only, while the attribute id and the description have public setters.
        /// </summary>
        public Guid MatrixId { get; }
    }
}
