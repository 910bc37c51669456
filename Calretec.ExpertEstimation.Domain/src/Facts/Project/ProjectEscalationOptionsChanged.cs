/*
 * Carries the project id, handed to ProjectRelatedFact, and the escalation options as a
 * ProjectPropertiesEscalationDto rather than an entity. The options are stored as given behind a
 * public setter.
 */
using System;
using Autofac;
using Autofac.Core;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectEscalationOptionsChanged : ProjectRelatedFact
    {
        public ProjectEscalationOptionsChanged(Guid projectId, ProjectPropertiesEscalationDto escalationOptionsDto)
            : base(projectId)
        {
            EscalationOptionsDto = escalationOptionsDto;
        }

        public ProjectPropertiesEscalationDto EscalationOptionsDto { get; set; }
    }
}
