/*
 * Carries a project id and a map from matrix item id to matrix item identifier.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Checks.MatrixItems
{
    public class AreMatrixItemsSharedCheck : ProjectRelatedCheck
    {
        public AreMatrixItemsSharedCheck(Guid projectId)
            : base(projectId)
        {
        }

        /// <summary>
        /// Starts null; the constructor doesn't create it.
        /// </summary>
        public IDictionary<Guid, MatrixItemIdentifier> MatrixItemIdentifiersByMatrixItemId { get; set; }
    }
}
