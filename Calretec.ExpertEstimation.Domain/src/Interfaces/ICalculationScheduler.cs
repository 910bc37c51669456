/*
 * Schedules calculations for a project, with one context for each scheduled calculation type under
 * a unit of work id, and reports the project's calculation status as a DTO.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface ICalculationScheduler
    {
        void Schedule(Guid projectId, IDictionary<ScheduledCalculationType, ICalculationContext> calculationTypes, Guid unitOfWorkId);
        ProjectCalculationStatusDto GetCalculationStatus(Guid projectId);
    }
}
