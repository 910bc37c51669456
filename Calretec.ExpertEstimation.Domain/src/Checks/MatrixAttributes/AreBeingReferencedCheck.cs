/*
 * Holds a matrix name and its attribute names to test, with an empty list of reference
 * descriptions and an empty set of attribute names found referenced.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.MatrixAttributes
{
    public class AreBeingReferencedCheck : ProjectRelatedCheck
    {
        public AreBeingReferencedCheck(Guid projectId, string matrixName, string[] attributeNames)
            : base(projectId)
        {
            MatrixName = matrixName;
            AttributeNames = attributeNames;

            ReferenceDescriptions = new List<string>();
            // Being a set, an attribute name recorded more than once is held only once.
            AttributeNamesBeingReferenced = new HashSet<string>();
        }

        public string MatrixName { get; set; }

        public string[] AttributeNames { get; set; }

        public List<string> ReferenceDescriptions { get; set; }

        public HashSet<string> AttributeNamesBeingReferenced { get; set; }
    }
}
