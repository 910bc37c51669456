/*
 * Builds the single application-wide Autofac container and publishes it through the static
 * Container property, which stays null until LetThereBeIoC runs. Feature modules are registered
 * first. The caller's beforeBuild callback then adds its own registrations, and the domain brokers
 * are installed before the container is built. Once the container exists, the performance counter
 * manager is resolved from it and handed to the static PerformanceCounters holder.
 */
using Autofac;
using Autofac.Builder;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Server.Modules;
using Serilog;
using System;

namespace Calretec.ExpertEstimation.Server.WindowsService
{
    public static class IoC
    {
        public static IContainer Container { get; private set; }

        public static void LetThereBeIoC(
                ContainerBuildOptions buildOptions = ContainerBuildOptions.None,
                Action<ContainerBuilder> beforeBuild = null)
        {
            ContainerBuilder builder = new ContainerBuilder();

            builder.RegisterModule(new PoliciesModule());
            builder.RegisterModule(new CalculationsModule());
            builder.RegisterModule(new ServiceModule());
            builder.RegisterModule(new DomainModule());
            builder.RegisterModule(new FeatureModule());
            builder.RegisterModule(new InfrastructureModule());
            builder.RegisterModule(new MessagingModule());
            builder.RegisterModule(new WebSitesModule());
            builder.RegisterModule(new ChatModule());

            // The callback runs after every module, so a registration it adds for an interface a
            // module already registered becomes the default under Autofac's last-registration-wins
            // rule.
            beforeBuild?.Invoke(builder);

            Domain.DomainChecks.SetCheckBroker(new Calretec.ExpertEstimation.Infrastructure.AutofacCheckBroker());
            Domain.DomainFacts.SetFactBroker(new Calretec.ExpertEstimation.Infrastructure.AutofacFactBroker());

            // With ContainerBuildOptions.None, Autofac starts IStartable components during Build.
            // IgnoreStartableComponents skips them.
            Container = builder.Build(buildOptions);

            // This needs the built container, so it must stay after Build.
            PerformanceCounters.SetPerformanceCounterManager(Container.Resolve<IPerformanceCounterManager>());
        }
    }
}
