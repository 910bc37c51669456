/*
 * Holds the define names to test within a project, and starts an empty list of reference
 * descriptions and an empty set of names found referenced.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.GlobalDefines
{
    public class AreBeingReferencedCheck : ProjectRelatedCheck
    {
        public AreBeingReferencedCheck(Guid projectId, string[] defineNames)
            : base(projectId)
        {
            DefineNames = defineNames;

            ReferenceDescriptions = new List<string>();
            // Being a set, a name found referenced more than once is held only once.
            DefineNamesBeingReferenced = new HashSet<string>();
        }

        public string[] DefineNames { get; set; }

        public List<string> ReferenceDescriptions { get; set; }

        public HashSet<string> DefineNamesBeingReferenced { get; set; }
    }
}
