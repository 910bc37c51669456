/*
 * Pairs a project id and a template id with an Exists flag that starts false until a caller sets
 * it.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates
{
    public class TemplateIdExistsCheck : ProjectRelatedCheck
    {
        public TemplateIdExistsCheck(Guid projectId, Guid templateId)
            : base(projectId)
        {
            TemplateId = templateId;
        }

        public Guid TemplateId { get; set; }

        public bool Exists { get; set; }
    }
}
