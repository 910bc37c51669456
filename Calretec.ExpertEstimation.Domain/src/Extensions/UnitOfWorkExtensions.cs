/*
 * Shortcut that schedules one id by wrapping it in a one-element array and passing false as the
 * last ScheduleCalculation argument, returning that call's result.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Extensions;

public static class UnitOfWorkExtensions
{
    public static bool ScheduleCalculation(this IUnitOfWork unitOfWork, Guid projectId,
        ScheduledCalculationType calculationType, Guid id)
    {
        return unitOfWork.ScheduleCalculation(projectId, calculationType, new[] { id }, false);
    }
}
