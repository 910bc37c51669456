/*
 * Adds the IStartWhenAppStarts marker and the scheduler field to the loader's other partial half.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.Database
{
    partial class CalculationSchedulerLoader : IStartWhenAppStarts
    {
        private readonly ICalculationScheduler _calculationScheduler;
    }
}
