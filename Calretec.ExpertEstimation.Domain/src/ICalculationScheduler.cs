/*
 * Schedules a project's calculations, with each ScheduledCalculationType mapped to its context and
 * tagged with a unit-of-work id. It also reports the project's calculation status.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain
{
    public interface ICalculationScheduler
    {
        void Schedule(Guid projectId, IDictionary<ScheduledCalculationType, ICalculationContext> calculationTypes, Guid unitOfWorkId);

        ProjectCalculationStatusDto GetCalculationStatus(Guid projectId);
    }
}
