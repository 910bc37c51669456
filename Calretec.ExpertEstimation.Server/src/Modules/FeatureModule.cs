/*
 * Registers the lock manager and two publishers with the Autofac container, each under every
 * interface it implements.
 */
namespace Calretec.ExpertEstimation.Server.Modules
{
  using Autofac;
  using Calretec.ExpertEstimation.Infrastructure.Locking;
  using Calretec.ExpertEstimation.Server.Features;

  /// <summary>
  /// A module that registers Server features with the container
  /// </summary>
  public class FeatureModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      // One LockManager serves the whole container, so every consumer sees the same locks, while
      // each publisher gets one instance per lifetime scope.
      builder.RegisterType<LockManager>()
        .AsImplementedInterfaces()
        .SingleInstance();

      builder.RegisterType<SecurityPrivilegePublisher>()
       .AsImplementedInterfaces()
       .InstancePerLifetimeScope();

      builder.RegisterType<BroadcastMessagePublisher>()
       .AsImplementedInterfaces()
       .InstancePerLifetimeScope();
    }
  }
}
