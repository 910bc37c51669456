/*
 * Fact recording a matrix description change; like the other matrix facts, it carries the whole
 * Matrix and no previous value.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixDescriptionChanged : ProjectRelatedFact
    {
        public MatrixDescriptionChanged(Guid projectId, Matrix matrix) : base(projectId)
        {
            Matrix = matrix;
        }
        public Matrix Matrix { get; set; }
    }
}
