/*
 * Carries the project id, handed to ProjectRelatedFact, and identifies the removed defines only as
 * a string array of names, not as entities.
 */
using System;
using Autofac;
using Autofac.Core;
using Calretec.ExpertEstimation.Extensions;
using SmartAssembly.Attributes;

namespace Calretec.ExpertEstimation.Domain.Facts.GlobalDefines
{
    public class GlobalDefinesRemoved : ProjectRelatedFact
    {
        public GlobalDefinesRemoved(Guid projectId, string[] removedDefineNames) : base(projectId)
        {
            RemovedDefineNames = removedDefineNames;
        }

        public string[] RemovedDefineNames { get; set; }
    }
}
