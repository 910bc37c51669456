/*
 * Holds take-off set ids to test, with an empty list of reference descriptions and an empty set of
 * names found referenced.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.TakeOffSets
{
    public class TakeOffSetsAreBeingReferencedCheck : ProjectRelatedCheck
    {
        public TakeOffSetsAreBeingReferencedCheck(Guid projectId, Guid[] takeOffSetIds)
            : base(projectId)
        {
            TakeOffSetIds = takeOffSetIds;

            ReferenceDescriptions = new List<string>();
            // This set holds strings even though the inputs are Guid ids.
            DefineNamesBeingReferenced = new HashSet<string>();
        }

        public Guid[] TakeOffSetIds { get; set; }

        public List<string> ReferenceDescriptions { get; set; }

        public HashSet<string> DefineNamesBeingReferenced { get; set; }
    }
}
