/*
 * Registers the client's commands and command infrastructure with Autofac. View-activation
 * commands are open generics, the shortcut handler and sound player are singletons, and every
 * command class in one namespace is created anew per resolve.
 */
using Autofac;
using Calretec.ExpertEstimation.Client.Commands;
using Calretec.ExpertEstimation.Client.Infrastructure.Shortcuts;
using Calretec.ExpertEstimation.Client.Infrastructure.SoundPlayer;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Module = Autofac.Module;

namespace Calretec.ExpertEstimation.Client.Modules
{
    public class CommandsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterGeneric(typeof(ActivateViewCommand<>)).InstancePerDependency();
            builder.RegisterGeneric(typeof(ActivatePopupViewCommand<>)).InstancePerDependency();

            builder.RegisterType<ShortcutHandler>()
            .AsImplementedInterfaces().SingleInstance();

            builder
                .RegisterType<Phonographer>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<CloseProjectCommand>().AsSelf().InstancePerDependency();

            // The namespace test is exact equality, so command types in sub-namespaces of
            // QuitCommand's namespace are not picked up by this scan.
            builder.RegisterAssemblyTypes(typeof(CommandsModule).Assembly)
                .Where(t => t.Namespace == typeof(QuitCommand).Namespace)
                .AsSelf()
                .InstancePerDependency();
      
    }
  }
}
