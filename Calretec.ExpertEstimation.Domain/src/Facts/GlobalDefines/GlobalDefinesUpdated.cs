/*
 * Carries the project id, handed to ProjectRelatedFact, and the updated defines as a
 * GlobalDefineListDto rather than domain entities, stored as given behind a public setter.
 */
using System;
using Autofac;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.GlobalDefines
{
    public class GlobalDefinesUpdated : ProjectRelatedFact
    {
        public GlobalDefinesUpdated(Guid projectId, GlobalDefineListDto updatedGlobalDefines)
            : base(projectId)
        {
            UpdatedGlobalDefines = updatedGlobalDefines;
        }

        public GlobalDefineListDto UpdatedGlobalDefines { get; set; }
    }
}
