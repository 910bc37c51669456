/*
 * Carries the project id, handed to ProjectRelatedFact, together with the GlobalDefines list
 * entity and a separate array of the GlobalDefine entries passed in as new. Both are stored
 * exactly as given, each behind its own public setter.
 */
using System;
using Autofac;
using Autofac.Core;
using Calretec.ExpertEstimation.Extensions;
using SmartAssembly.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.GlobalDefines
{
    public class GlobalDefinesAdded : ProjectRelatedFact
    {
        public GlobalDefinesAdded(Guid projectId, Entities.GlobalDefinesAggregate.GlobalDefines globalDefineList,
                                  Entities.GlobalDefinesAggregate.GlobalDefine[] newGlobalDefines) : base(projectId)
        {
            GlobalDefineList = globalDefineList;
            NewGlobalDefines = newGlobalDefines;
        }

        public Entities.GlobalDefinesAggregate.GlobalDefines GlobalDefineList { get; set; }
        public GlobalDefine[] NewGlobalDefines { get; set; }
    }
}
