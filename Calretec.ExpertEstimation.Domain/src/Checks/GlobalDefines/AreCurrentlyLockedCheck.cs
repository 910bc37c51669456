/*
 * Holds define names, the project's locks, and an empty list of descriptions and empty set of
 * names found, all under one project id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Locks;

namespace Calretec.ExpertEstimation.Domain.Checks.GlobalDefines
{
    public class AreCurrentlyLockedCheck : ProjectRelatedCheck
    {
        public AreCurrentlyLockedCheck(Guid projectId, string[] defineNames, LockDto[] projectLocks)
            : base(projectId)
        {
            DefineNames = defineNames;
            ReferenceDescriptions = new List<string>();
            DefineNamesBeingReferenced = new HashSet<string>();
            ProjectLocks = projectLocks;
        }
        public string[] DefineNames { get; set; }

        public List<string> ReferenceDescriptions { get; set; }

        public HashSet<string> DefineNamesBeingReferenced { get; set; }

        /// <summary>
        /// This member is a public field, not a property; it holds the array reference passed in.
        /// </summary>
        public LockDto[] ProjectLocks;
    }
}
