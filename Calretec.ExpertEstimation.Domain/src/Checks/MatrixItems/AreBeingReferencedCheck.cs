/*
 * Holds a matrix name and its matrix items to test, with an empty result list and an empty set of
 * item identifiers found referenced.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Checks.MatrixItems
{
    public class AreBeingReferencedCheck : ProjectRelatedCheck
    {
        #region Constructors

        public AreBeingReferencedCheck(Guid projectId, string matrixName, MatrixItem[] matrixItems) : base(projectId)
        {
            MatrixName = matrixName;
            MatrixItems = matrixItems;

            CheckResults = new List<string>();
            // Duplicate detection in this set follows MatrixItemIdentifier's own equality, so
            // adding the same identifier again may or may not add a second entry.
            MatrixItemsBeingReferenced = new HashSet<MatrixItemIdentifier>();
        }

        #endregion Constructors


        #region Properties

        /// <summary>
        /// All four properties have private setters: the inputs are fixed at construction, and the
        /// collections can be added to but not replaced.
        /// </summary>
        public string MatrixName { get; private set; }
        
        public MatrixItem[] MatrixItems { get; private set; }

        public List<string> CheckResults { get; private set; }

        public HashSet<MatrixItemIdentifier> MatrixItemsBeingReferenced { get; private set; }

        #endregion Properties
    }
}
