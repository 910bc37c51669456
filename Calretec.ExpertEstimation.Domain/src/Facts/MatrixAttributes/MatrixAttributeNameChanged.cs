/*
 * Carries the project id, handed to ProjectRelatedFact, the id of the matrix attribute whose name
 * changed, and the name string passed in. All three are set from the constructor and have public
 * setters.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixAttributeNameChanged : ProjectRelatedFact
    {
        public MatrixAttributeNameChanged(Guid projectId, Guid matrixAttributeId, string name) : base(projectId)
        {
            MatrixAttributeId = matrixAttributeId;
            Name = name;
        }

        public Guid MatrixAttributeId { get; set; }
        public string Name { get; set; }
    }
}
