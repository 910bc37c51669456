/*
 * Carries the project id, handed to ProjectRelatedFact, and the GlobalDefine entity passed in. No
 * old or new spreadsheet id is stored, so handlers read the current value from the entity.
 */
using System;
using Autofac;
using Autofac.Core;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Extensions;
using SmartAssembly.Attributes;

namespace Calretec.ExpertEstimation.Domain.Facts.GlobalDefines
{
    public class GlobalDefineSpreadsheetIdChanged : ProjectRelatedFact
    {
        public GlobalDefineSpreadsheetIdChanged(Guid projectId, Entities.GlobalDefinesAggregate.GlobalDefine globalDefine) 
            : base(projectId)
        {
            GlobalDefine = globalDefine;
        }

        public Entities.GlobalDefinesAggregate.GlobalDefine GlobalDefine { get; set; }
    }
}
