/*
 * Registers Savvy Help: help items scanned from the infrastructure assembly, a help provider, and
 * three commands. The provider is a single shared instance, while the items and the commands are
 * built anew on every resolution.
 */
namespace Calretec.ExpertEstimation.Client.Modules;

using Autofac;
using ClientInfrastructure;
using ClientInfrastructure.SavvyHelp;
using Providers;

public class SavvyHelpModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        // Only classes are taken, so interfaces assignable to ISavvyHelpItem are not registered.
        builder.RegisterAssemblyTypes(typeof(IAmClientInfrastructureProject).Assembly)
            .Where(t => t.IsClass && t.IsAssignableTo<ISavvyHelpItem>())
            .AsImplementedInterfaces()
            .InstancePerDependency();

        // Made with the container: it answers the Savvy Help requests from the client's start.
        builder.RegisterType<SavvyHelpProvider>().AsImplementedInterfaces().SingleInstance().AutoActivate();
        // These commands are resolvable only by their concrete class, and each request gets a
        // fresh object.
        builder.RegisterType<HelpMeSavvyCommand>().AsSelf().InstancePerDependency();
        builder.RegisterType<GoToRelatedTargetCommand>().AsSelf().InstancePerDependency();
        builder.RegisterType<OpenKnowledgeBaseArticleForSavvyCommand>().AsSelf().InstancePerDependency();
    }
}
