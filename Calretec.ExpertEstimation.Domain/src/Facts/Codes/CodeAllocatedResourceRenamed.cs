/*
 * Carries the project id, handed to ProjectRelatedFact, and the ICode array passed in, held as
 * given and replaceable through its public setter.
 */
using System;
using Autofac;
using Autofac.Core.Lifetime;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.Codes
{
    public class CodeAllocatedResourceRenamed : ProjectRelatedFact
    {
        public ICode[] Codes { get; set; }

        public CodeAllocatedResourceRenamed(Guid projectId, ICode[] codes) : base(projectId)
        {
            Codes = codes;
        }
    }
}
