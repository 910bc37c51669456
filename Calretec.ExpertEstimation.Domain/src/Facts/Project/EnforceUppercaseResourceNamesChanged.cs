/*
 * Flags that a project's uppercase resource name setting changed; listeners get only the project
 * id, not the new value.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class EnforceUppercaseResourceNamesChanged : ProjectRelatedFact
    {
        public EnforceUppercaseResourceNamesChanged(Guid projectId) : base(projectId)
        {
        }
    }
}
