/*
 * Holds the resource template ids to test, with an empty result list and an empty set of template
 * ids found referenced.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates
{
    public class AreBeingReferencedChecked : ProjectRelatedCheck
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AreBeingReferencedChecked(Guid projectId, Guid[] templates)
            : base(projectId)
        {
            Templates = templates;

            CheckResults = new List<string>();
            // Being a set, a template id recorded more than once is held only once.
            TemplateBeingReferenced = new HashSet<Guid>();
        }
        public Guid[] Templates { get; set; }

        public List<string> CheckResults { get; set; }

        public HashSet<Guid> TemplateBeingReferenced { get; set; }
    }
}
