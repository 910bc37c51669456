using System;
using System.Collections.Generic;
using System.Threading;
using Autofac;
using Autofac.Builder;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server;
using Calretec.ExpertEstimation.Server.Database;
using Calretec.ExpertEstimation.Server.Modules;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    /// <summary>
    /// The server's container, built by its own IoC class with the in-memory stores (RunInMemory),
    /// as the service does before it starts; the root aggregates are created by the server's own
    /// start-up creators. Each command runs in a lifetime scope and unit of work as a WCF command
    /// does, and the calculations it schedules are run by the server's CalculationScheduler.
    /// </summary>
    public class ServerContainer
    {
        private readonly object _lock = new object();
        private int _pendingChains;
        private DateTime _lastActivity;

        public ServerContainer()
        {
            ServerProtoBufInit.Init();
            DomainModule.SetUseInMemory();
            IoC.LetThereBeIoC(ContainerBuildOptions.IgnoreStartableComponents, builder =>
            {
                builder.RegisterType<Domain.Services.ImportExport.ImportProjectScheduleDomainService>()
                    .As<Domain.Services.ImportExport.IImportProjectScheduleDomainService>()
                    .InstancePerLifetimeScope();
                // Stands in for the WCF request headers a client sends (user name, client id).
                builder.Register(c => new TestContext(this)).As<ICurrentContext>().InstancePerLifetimeScope();
                // The server's scheduler, watched: a command that schedules work starts a chain of
                // stages that ends with ProjectCalculated.
                builder.RegisterType<CalculationScheduler>().AsSelf().SingleInstance();
                builder.Register(c => new WatchedScheduler(c.Resolve<CalculationScheduler>(), this)).As<ICalculationScheduler>().SingleInstance();
                builder.RegisterInstance(new CalculatedHandler(this)).As<IHandle<ProjectCalculated>>();
            });

            IoC.Container.Resolve<ProjectScheduleRootAggregateCreator>().Start();
            IoC.Container.Resolve<ProjectFoldersRootAggregateCreator>().Start();
            IoC.Container.Resolve<NodeSecurityConfigurationsRootAggregateCreator>().Start();
        }

        /// <summary>
        /// The project the calls' CurrentProject header names (none while empty).
        /// </summary>
        public Guid CurrentProjectId { get; set; }

        public T Execute<T>(Func<ILifetimeScope, T> work)
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            using (var unitOfWork = scope.Resolve<IUnitOfWork>())
            {
                var result = work(scope);
                unitOfWork.Commit();
                return result;
            }
        }

        /// <summary>
        /// Runs the work as Execute does, then waits until the calculations it scheduled have run
        /// (the scheduler reports the project calculated).
        /// </summary>
        public T ExecuteAndCalculate<T>(Func<ILifetimeScope, T> work)
        {
            WaitUntilCalculated();
            var result = Execute(work);
            // The command's schedule may reach the scheduler just after the commit returns: the
            // quiet time counts from here.
            lock (_lock)
                _lastActivity = DateTime.UtcNow;
            WaitUntilCalculated();
            return result;
        }

        // Calculated: no chain is pending and the scheduler has been quiet for half a second (a
        // late ProjectCalculated of an earlier chain must not end the wait for a newer one).
        private void WaitUntilCalculated()
        {
            lock (_lock)
            {
                var deadline = DateTime.UtcNow.AddSeconds(60);
                while (_pendingChains > 0 || DateTime.UtcNow - _lastActivity < TimeSpan.FromMilliseconds(500))
                {
                    if (DateTime.UtcNow > deadline)
                        throw new TimeoutException("the project was not calculated in time");
                    Monitor.Wait(_lock, TimeSpan.FromMilliseconds(100));
                }
            }
        }

        public T Read<T>(Func<ILifetimeScope, T> read)
        {
            using (var scope = IoC.Container.BeginLifetimeScope())
            {
                return read(scope);
            }
        }

        private class WatchedScheduler : ICalculationScheduler
        {
            private readonly ICalculationScheduler _scheduler;
            private readonly ServerContainer _server;

            public WatchedScheduler(ICalculationScheduler scheduler, ServerContainer server)
            {
                _scheduler = scheduler;
                _server = server;
            }

            public void Schedule(Guid projectId, IDictionary<ScheduledCalculationType, ICalculationContext> calculationTypes, Guid unitOfWorkId)
            {
                // A command's schedule starts a chain; the stages' own schedules continue it.
                lock (_server._lock)
                {
                    _server._lastActivity = DateTime.UtcNow;
                    if (!calculationTypes.ContainsKey(ScheduledCalculationType.UndefinedCalculator))
                        _server._pendingChains = 1;
                }
                _scheduler.Schedule(projectId, calculationTypes, unitOfWorkId);
            }

            public ProjectCalculationStatusDto GetCalculationStatus(Guid projectId) => _scheduler.GetCalculationStatus(projectId);
        }

        private class CalculatedHandler : IHandle<ProjectCalculated>
        {
            private readonly ServerContainer _server;

            public CalculatedHandler(ServerContainer server) => _server = server;

            public void Handle(ProjectCalculated fact)
            {
                lock (_server._lock)
                {
                    _server._pendingChains = 0;
                    _server._lastActivity = DateTime.UtcNow;
                    Monitor.PulseAll(_server._lock);
                }
            }
        }

        private class TestContext : ICurrentContext
        {
            private readonly ServerContainer _server;

            public TestContext(ServerContainer server) => _server = server;

            public bool HasProjectId => _server.CurrentProjectId != Guid.Empty;
            public string Username => "estimator";
            public Guid UserId { get; set; }
            public Guid ProjectId => _server.CurrentProjectId;
            public int ClientId => 1;
            public Guid CorrelationId => Guid.Empty;
        }
    }
}
