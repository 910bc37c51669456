/*
 * Evaluates a text formula for a project and returns a nullable decimal, so callers must handle
 * null.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule
{
    public interface ICostScheduleQuantityCalculatorDomainService
    {
        decimal? Calculate(Guid projectId, string formula);
    }
}
