using Autofac;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// The client's session state (the open project and the user, one of each for the client) and
    /// the steps that check access to, open and close a project and open screens.
    /// </summary>
    public class SessionModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<CurrentProject>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CurrentUser>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CoroutineViewActivator>().AsImplementedInterfaces().SingleInstance();
            // Screens opened for an activation context: the activators that open them, the one that
            // picks the activator for a context, and each screen's executer of the context it is handed.
            builder.RegisterAssemblyTypes(typeof(SessionModule).Assembly)
                .Where(t => !t.IsAbstract && typeof(Views.IContextualViewActivator).IsAssignableFrom(t))
                .AsImplementedInterfaces()
                .InstancePerDependency();
            builder.RegisterType<Views.ContextActivator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<Infrastructure.ActivationContextExecuter.ActivationContextExecuter>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ViewModels.File.Projects.Create.ProjectAccessCheck>().As<ViewModels.File.Projects.Create.IProjectAccessCheck>().InstancePerDependency();
            builder.RegisterType<Infrastructure.Messaging.ClientMessageSubscriptionManager>().AsImplementedInterfaces().SingleInstance();

            // The steps run when a project opens (OpenProjectWorkspace runs them in step order).
            builder.RegisterAssemblyTypes(typeof(SessionModule).Assembly)
                .Where(t => !t.IsAbstract && typeof(IStartRoutineStrategy).IsAssignableFrom(t))
                .As<IStartRoutineStrategy>()
                .InstancePerDependency();
        }
    }
}
