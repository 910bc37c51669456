namespace Calretec.ExpertEstimation.Server.Modules
{
  using Autofac;
  using Calretec.ExpertEstimation.Server.WebSites.Services;

  /// <summary>
  /// A module that is responsible for wiring up WebSites in Server
  /// </summary>
  public class WebSitesModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      // AdService is reachable only through IAdService, one per lifetime scope.
      builder.RegisterType<AdService>()
        .As<IAdService>()
        .InstancePerLifetimeScope();
    }
  }
}
