/*
 * Wires the server's service layer into Autofac, partly by scanning this assembly and partly type
 * by type. Startup and shutdown services and pre-startup check strategies become single instances.
 * Web services are picked by namespace and name suffix. Generic search helpers are registered as
 * open generics created per dependency. API authentication, privileges, project registration tasks
 * and conversation handling are registered by type.
 */
namespace Calretec.ExpertEstimation.Server.Modules
{
  using System;

  using Autofac;

  using Calretec.ExpertEstimation.Domain.Interfaces;
  using Calretec.ExpertEstimation.Domain.Security;
  using Calretec.ExpertEstimation.Domain.Services;
  using Calretec.ExpertEstimation.Server.Features;
  using Calretec.ExpertEstimation.Server.Features.Bots.ConversationBot;
  using Calretec.ExpertEstimation.Server.Features.Conversations;
  using Calretec.ExpertEstimation.Server.Infrastructure;
  using Calretec.ExpertEstimation.Server.Infrastructure.PreStartupChecks.StartupCheckStrategies;
  using Calretec.ExpertEstimation.Server.WebServices;
  using Calretec.ExpertEstimation.Server.WebSites.Services;
  using Calretec.ExpertEstimation.Utils;

  /// <summary>
  /// A module that is responsible for wiring up Service classes
  /// </summary>
  public class ServiceModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      // Anything that implements IStartWhenAppStarts is a long running process
      // and as such need to be singletons. If you want an instance per lifetime scope,
      // reference it with a lazy resolve e.g. Lazy<ExportAction> export, _container.Resolve<ExportAction>()
      builder.RegisterAssemblyTypes(typeof(ServiceModule).Assembly)
       .Where(t => !t.IsAbstract && (t.IsAssignableTo<IStartWhenAppStarts>() || t.IsAssignableTo<IStopWhenAppStops>()))
       .AsSelf()
       .AsImplementedInterfaces()
       .SingleInstance();

      // Every concrete IPreStartupCheckStrategy in this assembly becomes a singleton, so adding a
      // strategy class is enough to register it.
      builder.RegisterAssemblyTypes(typeof(ServiceModule).Assembly)
        .Where(type => type.IsAbstract == false && type.IsAssignableTo<IPreStartupCheckStrategy>())
        .AsSelf()
        .AsImplementedInterfaces()
        .SingleInstance();

      // Picks types in ServiceHost's namespace whose names end in Service, so a class named
      // FooService is registered and FooHandler is not. No lifetime is set, so Autofac's default
      // of a new instance per dependency applies.
      builder.RegisterAssemblyTypes(typeof(ServiceModule).Assembly)
       .InNamespaceOf<ServiceHost>()
       .Where(n => n.Name.EndsWith("Service"))
       .AsSelf()
       .AsImplementedInterfaces();

      // A request for PathExtractor<T> for any T is closed on demand and built fresh each time;
      // the other open generics below work the same way.
      builder.RegisterGeneric(typeof(PathExtractor<>))
        .AsSelf()
        .AsImplementedInterfaces()
        .InstancePerDependency();

      builder.RegisterGeneric(typeof(Finder<>))
        .AsSelf()
        .AsImplementedInterfaces()
        .InstancePerDependency();

      builder.RegisterGeneric(typeof(BlockDetector<>))
        .AsSelf()
        .AsImplementedInterfaces()
        .InstancePerDependency();

      builder.RegisterType<FilterOut>()
        .AsSelf()
        .AsImplementedInterfaces()
        .InstancePerDependency();

      builder.RegisterGeneric(typeof(ChildScheduleItemFinder<>))
        .AsSelf()
        .AsImplementedInterfaces()
        .InstancePerDependency();

      // One authentication service per lifetime scope, resolvable only through
      // IApiAuthenticationService.
      builder.RegisterType<ApiAuthenticationService>()
        .As<IApiAuthenticationService>()
        .InstancePerLifetimeScope();

      // Resolvable only as the concrete ApiPrivileges type, with one shared instance.
      builder.RegisterType<ApiPrivileges>()
        .SingleInstance();

      // Resolvable only through its interfaces, with a new task on each resolve.
      builder.RegisterType<ProjectRegisteredTask>()
        .AsImplementedInterfaces()
        .InstancePerDependency();

      // The manager and the bot below are each a single instance, so all consumers share the same
      // objects.
      builder.RegisterType<ConversationManager>()
        .AsImplementedInterfaces()
        .SingleInstance();

      builder.RegisterType<Features.Bots.ConversationBot.ConversationBot>()
        .AsImplementedInterfaces()
        .SingleInstance();

      // A new ConversationDetails on each resolve, available only as its own type.
      builder.RegisterType<ConversationDetails>()
        .AsSelf()
        .InstancePerDependency();
    }
  }
}
