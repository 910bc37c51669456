/*
 * Schedules pending calculations at startup for every project listed in the project schedule's
 * metadata, unless the DisableScheduledCalculationsOnStartup setting is true. Start hands Run to
 * ServerTaskHelpers.RunAndCatchExceptions. Run logs any exception and rethrows it, so the wrapper
 * still receives it. RetrieveAndScheduleCalculations opens its own lifetime scope and reads each
 * project's calculation record. It then passes each record's id and calculation contexts to the
 * injected scheduler.
 */
using System;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Database
{
    public partial class CalculationSchedulerLoader
    {
        public CalculationSchedulerLoader(ICalculationScheduler calculationScheduler)
        {
            _calculationScheduler = calculationScheduler;
        }

        public StartOrder Order => StartOrder.DatabaseScanAfter;
        public void Start()
        {
            // The setting defaults to false when it is absent, so scheduling runs unless it is
            // switched off explicitly.
            var disableScheduled = ApplicationConfigurationHelper.GetValueOrDefault("DisableScheduledCalculationsOnStartup", false);
            if (disableScheduled)
            {
                Serilog.Log.Warning("Calculation scheduler has been disabled and will not run.");
                return;
            }

            ServerTaskHelpers.RunAndCatchExceptions(Run);
        }

        public void Run()
        {
            try
            {
                RetrieveAndScheduleCalculations();
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "An Exception was thrown while Loading Calculations.");
                throw;
            }
        }

        private void RetrieveAndScheduleCalculations()
        {
            using var scope = IoC.Container.BeginLifetimeScope();
            var projectScheduleRepo = scope.Resolve<IProjectScheduleRepository>().GetForRead();
            var calculationRepo = scope.Resolve<IProjectCalculationsRepository>();
            // Every key in the schedule's ProjectMetadata is looked up in the calculations
            // repository. ToArray runs all the lookups once, before the emptiness check and the
            // loop.
            var projectsInfo = projectScheduleRepo.ProjectMetadata.Keys
                .Select(p => calculationRepo.GetForRead(p, doNotCache: false)).WithoutNullElements().ToArray();

            // When no project yields a calculation record, nothing is logged or scheduled.
            if (!projectsInfo.Any())
            {
                return;
            }

            Serilog.Log.Information("Scheduling pending calculations...");
            foreach (var info in projectsInfo)
            {
                _calculationScheduler.Schedule(info.Id, info.CalculationContexts, Guid.Empty);
            }
        }
    }
}
