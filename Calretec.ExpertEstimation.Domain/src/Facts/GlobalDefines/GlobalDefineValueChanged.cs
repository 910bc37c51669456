/*
 * Carries the project id, handed to ProjectRelatedFact, and the GlobalDefine entity passed in. No
 * previous value is stored, so the entity is the only source for the value after the change.
 */
using System;
using Autofac;
using Autofac.Core;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Extensions;
using SmartAssembly.Attributes;

namespace Calretec.ExpertEstimation.Domain.Facts.GlobalDefines
{
    public class GlobalDefineValueChanged : ProjectRelatedFact
    {
        public GlobalDefineValueChanged(Guid projectId, Entities.GlobalDefinesAggregate.GlobalDefine globalDefine) 
            : base(projectId)
        {
            GlobalDefine = globalDefine;
        }

        public Entities.GlobalDefinesAggregate.GlobalDefine GlobalDefine { get; set; }
    }
}
