/*
 * Fact recording a change to a matrix's unit, carrying the whole Matrix object and no previous
 * unit.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixUnitChanged : ProjectRelatedFact
    {
        public MatrixUnitChanged(Guid projectId, Matrix matrix) : base(projectId)
        {
            Matrix = matrix;
        }
        public Matrix Matrix { get; set; }
    }
}
