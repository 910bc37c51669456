/*
 * Carries the project id, handed to ProjectRelatedFact, and the IBaseResource passed in, behind a
 * public setter. No cell name or link details are stored.
 */
using System;
using Autofac;
using Autofac.Core;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using SmartAssembly.Attributes;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceLinkedToNamedCellChanged : ProjectRelatedFact
    {
        public IBaseResource Resource { get; set; }

        public ResourceLinkedToNamedCellChanged(Guid projectId, IBaseResource resource)
            : base(projectId)
        {
            Resource = resource;
        }
    }
}
