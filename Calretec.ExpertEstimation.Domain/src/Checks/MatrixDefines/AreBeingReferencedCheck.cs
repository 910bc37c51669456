/*
 * Holds a matrix name and its define names to test, with an empty list of reference descriptions
 * and an empty set of define names found referenced.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.MatrixDefines
{
    public class AreBeingReferencedCheck : ProjectRelatedCheck
    {
        public AreBeingReferencedCheck(Guid projectId, string matrixName, string[] defineNames)
            : base(projectId)
        {
            MatrixName = matrixName;
            DefineNames = defineNames;

            ReferenceDescriptions = new List<string>();
            // Being a set, a define name recorded more than once is held only once.
            DefineNamesBeingReferenced = new HashSet<string>();
        }

        public string MatrixName { get; set; }

        public string[] DefineNames { get; set; }

        public List<string> ReferenceDescriptions { get; set; }

        public HashSet<string> DefineNamesBeingReferenced { get; set; }
    }
}
