namespace Calretec.ExpertEstimation.Client.Modules;

using Autofac;
using ClientInfrastructure.Commands;
using ClientInfrastructure.Ribbon;
using Commands;

/// <summary>
/// Registers the ribbon's building parts as single instances. These are item and menu item
/// generation strategies chosen by class name suffix, ribbon commands chosen by namespace, the
/// global ribbon builder, and application-wide commands chosen by interface.
/// </summary>
public class RibbonModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        RegisterRibbonStrategies(builder);
        RegisterRibbonCommands(builder);

        builder.RegisterType<GlobalRibbonBuilder>().AsImplementedInterfaces().SingleInstance();
        // Types assignable to IApplicationWideCommand are taken from the assembly containing
        // IAmClientProject. Each is registered both as itself and as that interface, so one shared
        // object serves both kinds of request.
        builder
            .RegisterTypes(typeof(IAmClientProject).Assembly.GetTypes())
            .Where(t => t.IsAssignableTo<IApplicationWideCommand>())
            .AsSelf()
            .As<IApplicationWideCommand>()
            .SingleInstance();
    }

    private static void RegisterRibbonStrategies(ContainerBuilder builder)
    {
        // The two suffix filters never pick the same class. For example,
        // FileRibbonMenuItemGenerationStrategy fails this first filter because "Menu" sits before
        // "ItemGenerationStrategy".
        builder.RegisterAssemblyTypes(typeof(RibbonModule).Assembly)
            .Where(t => t.IsClass && t.Name.EndsWith("RibbonItemGenerationStrategy"))
            .AsImplementedInterfaces()
            .SingleInstance();

        // The File menu's entries (GlobalRibbonBuilder takes every menu item strategy).
        builder.RegisterAssemblyTypes(typeof(RibbonModule).Assembly)
            .Where(t => t.IsClass && t.Name.EndsWith("RibbonMenuItemGenerationStrategy"))
            .As<IRibbonMenuItemGenerationStrategy>()
            .SingleInstance();
    }

    private static void RegisterRibbonCommands(ContainerBuilder builder)
    {
        // InNamespaceOf matches the namespace of BaseRibbonCommand and namespaces beneath it.
        // Abstract bases are skipped, and each concrete command is shared as itself and as
        // IRibbonCommand.
        builder
            .RegisterAssemblyTypes(typeof(BaseRibbonCommand).Assembly)
            .InNamespaceOf<BaseRibbonCommand>()
            .Where(t => !t.IsAbstract)
            .AsSelf()
            .As<IRibbonCommand>()
            .SingleInstance();

        // The same rule applies to this client assembly, using the namespace of QuitCommand.
        builder
            .RegisterAssemblyTypes(typeof(RibbonModule).Assembly)
            .InNamespaceOf<QuitCommand>()
            .Where(t => !t.IsAbstract)
            .AsSelf()
            .As<IRibbonCommand>()
            .SingleInstance();
    }
}
