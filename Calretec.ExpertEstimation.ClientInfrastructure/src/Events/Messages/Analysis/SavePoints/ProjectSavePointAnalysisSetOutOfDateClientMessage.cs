/*
 * Marks the project save point analysis as out of date for one scope. The scope id is its only
 * data and is handed to ScopedClientMessageBase.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.SavePoints
{
    public class ProjectSavePointAnalysisSetOutOfDateClientMessage : ScopedClientMessageBase
    {
        public ProjectSavePointAnalysisSetOutOfDateClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
