namespace Calretec.ExpertEstimation.Server.Modules
{
  using Autofac;
  using Features.Messaging;

  /// <summary>
  /// A module that is responsible for wiring up Messaging classes in Server
  /// </summary>
  public class MessagingModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      // Both are container-wide singletons, so every consumer shares the same manager and sender.
      builder.RegisterType<ConnectedClientManager>()
        .AsImplementedInterfaces()
        .SingleInstance();

      builder.RegisterType<MessageSender>()
        .AsImplementedInterfaces()
        .SingleInstance();
    }
  }
}
