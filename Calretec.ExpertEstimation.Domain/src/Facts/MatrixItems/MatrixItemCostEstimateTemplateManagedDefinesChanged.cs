/*
 * Records a change to the managed defines of a matrix item's cost estimate template. The matrix,
 * item and template are named only by Guid.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemCostEstimateTemplateManagedDefinesChanged : ProjectRelatedFact
    {
        public MatrixItemCostEstimateTemplateManagedDefinesChanged(Guid projectId, Guid matrixId, Guid matrixItemId, Guid costEstimateTemplateId, IManagedDefines managedDefines) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            CostEstimateTemplateId = costEstimateTemplateId;
            ManagedDefines = managedDefines;
        }

        public Guid MatrixId { get; set; }
        public Guid MatrixItemId { get; set; }
        public Guid CostEstimateTemplateId { get; set; }
        /// <summary>
        /// Held through the IManagedDefines interface and stored as the given reference, so later
        /// changes made through that object show through this fact.
        /// </summary>
        public IManagedDefines ManagedDefines { get; set; }
    }
}
