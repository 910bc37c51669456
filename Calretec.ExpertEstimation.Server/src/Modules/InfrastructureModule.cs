/*
 * Registers the server's infrastructure with Autofac: current context, callback channels, import
 * and export actions, configuration, a clock, a random source, conversion patterns, timers,
 * subscription and cache services, and a performance counter manager. Lifetimes differ by type.
 * Context, actions and the configuration factory live per lifetime scope. Shared managers are
 * single instances. Settings providers and timers are new on each resolve.
 */
namespace Calretec.ExpertEstimation.Server.Modules
{
  using System;
  using System.Linq;
  using System.Threading;
  using Autofac;
  using Domain.Interfaces;
  using Dtos.CostSchedules;
  using Calretec.ExpertEstimation.Infrastructure.Locking;
  using Calretec.ExpertEstimation.Infrastructure.Services;
  using Calretec.ExpertEstimation.Infrastructure.Utils;
  using Server.Infrastructure;
  using Server.Infrastructure.ImportExportActions;

  /// <summary>
  /// A module that registers Infrastructure
  /// </summary>
  public class InfrastructureModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      builder.RegisterType<CurrentContext>()
        .AsImplementedInterfaces()
        .InstancePerLifetimeScope();

      builder.RegisterType<CallbackChannelProvider>()
          .AsImplementedInterfaces()
          .SingleInstance();

      // Scans this module's assembly when it loads for every concrete IImportAction type, so a new
      // import action class is registered without adding a line here. Each one resolves as itself
      // and as its interfaces; the export scan below works the same way.
      builder.RegisterTypes(this.ThisAssembly.GetTypes().Where(type => type.IsAbstract == false && type.IsAssignableTo<IImportAction>()).ToArray())
       .AsSelf()
       .AsImplementedInterfaces()
       .InstancePerLifetimeScope();

      builder.RegisterTypes(this.ThisAssembly.GetTypes().Where(type => type.IsAbstract == false && type.IsAssignableTo<IExportAction>()).ToArray())
       .AsSelf()
       .AsImplementedInterfaces()
       .InstancePerLifetimeScope();

      builder.RegisterType<ServerApplicationConfigurationFactory>()
       .As<IServerApplicationConfigurationFactory>()
       .InstancePerLifetimeScope();

      builder.RegisterType<ApplicationSettingsProvider>()
        .As<IApplicationSettingsProvider>()
        .InstancePerDependency();

      // Consumers read the time through this delegate, which returns the local time on each call,
      // instead of calling DateTimeOffset.Now themselves.
      builder.RegisterInstance<Func<DateTimeOffset>>(() => DateTimeOffset.Now);

      builder.RegisterType<Calretec.ExpertEstimation.Infrastructure.Utils.Random>()
            .AsImplementedInterfaces()
            .SingleInstance();

      builder.RegisterConversionPatterns<InfrastructureModule>();
      builder.RegisterConversionPatterns<ResourceUsageConversionPattern>();

      // Each resolve builds a new Timer, so no two consumers share one.
      builder.RegisterType<System.Threading.Timer>().InstancePerDependency();

      builder.RegisterType<InterestSubscriptionManager>()
        .AsImplementedInterfaces()
        .SingleInstance();

      builder.RegisterType<CacheCleaner>()
        .AsImplementedInterfaces()
        .SingleInstance();

      // The flag is read once, when this module loads, with false passed as the default, which
      // selects DisabledPerformanceCounterManager. Both branches register a single instance under
      // its interfaces, so consumers depend only on the interface and never on which manager was
      // chosen.
      if (ApplicationConfigurationHelper.GetValueOrDefault("EnablePerformanceCounters", false))
      {
        builder.RegisterType<PerformanceCounterManager>()
               .AsImplementedInterfaces()
               .SingleInstance();
      }
      else
      {
        builder.RegisterType<DisabledPerformanceCounterManager>()
               .AsImplementedInterfaces()
               .SingleInstance();
      }
    }
  }
}
