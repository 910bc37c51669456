/*
 * Carries the project id, handed to ProjectRelatedFact, the matrix id and the MatrixAttribute
 * array passed in. The array is held by reference, not copied, and both properties have public
 * setters.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixAttributesUpdated : ProjectRelatedFact
    {
        public MatrixAttributesUpdated(Guid projectId, Guid matrixId, MatrixAttribute[] attributes) : base(projectId)
        {
            MatrixId = matrixId;
            Attributes = attributes;
        }

        public Guid MatrixId { get; set; }
        public MatrixAttribute[] Attributes { get; set; }
    }
}
