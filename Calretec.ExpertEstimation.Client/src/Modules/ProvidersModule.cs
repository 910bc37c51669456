/*
 * Registers the client's provider services with the Autofac container. Some are found by scanning
 * assemblies for an interface (function metadata providers, model data providers and units
 * managers), and the rest are registered one class at a time. Nearly all are single instances
 * shared for the container's lifetime. The exceptions are the function metadata providers and the
 * modal dialog provider, which are created anew on each resolution.
 */
namespace Calretec.ExpertEstimation.Client.Modules;

using System.Reflection;
using Autofac;
using ClientInfrastructure.Dialogs;
using ClientInfrastructure.Helpers;
using ClientInfrastructure.Providers;
using ClientInfrastructure.Providers.Infrastructure;
using ClientInfrastructure.Providers.Interfaces;
using Providers;
using Providers.CostEstimate;
using Providers.ExternalDataProviders;
using Providers.MetricCalculationSheet;
using Providers.ResourceCalculationSheet;
using Providers.Units.Managers;

public class ProvidersModule : Autofac.Module
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        // Every type in the assembly that declares IFunctionMetadataProvider and is assignable to
        // it is registered under each interface it implements. No lifetime is given, so Autofac's
        // default applies and each resolution builds a new instance.
        var providersAssembly = typeof(IFunctionMetadataProvider).Assembly;
        builder
            .RegisterAssemblyTypes(providersAssembly)
            .Where(t => t.IsAssignableTo<IFunctionMetadataProvider>())
            .AsImplementedInterfaces();

        // These three are registered as their own concrete classes, so they can be resolved by
        // class name, again with a new instance per resolution.
        builder.RegisterType<CostEstimateFunctionMetadataProvider>()
            .InstancePerDependency();
        builder.RegisterType<MetricCalculationFunctionMetadataProvider>()
            .InstancePerDependency();
        builder.RegisterType<ResourceCalculationFunctionMetadataProvider>()
            .InstancePerDependency();

        // Model data providers are scanned from both this client assembly and the infrastructure
        // assembly. When an interface is implemented in both, resolving a single instance yields
        // the registration added later, while resolving IEnumerable returns all of them.
        builder
            .RegisterAssemblyTypes(typeof(ProvidersModule).Assembly)
            .Where(t => t.IsAssignableTo<IModelDataProvider>())
            .AsImplementedInterfaces()
            .SingleInstance();

        var clientInfrastructureProvidersAssembly = typeof(IModelDataProvider).Assembly;
        builder
            .RegisterAssemblyTypes(clientInfrastructureProvidersAssembly)
            .Where(t => t.IsAssignableTo<IModelDataProvider>())
            .AsImplementedInterfaces()
            .SingleInstance();

        // From here, single-instance providers hold one shared state for the whole container, so
        // any mutable data they keep is seen by every consumer.
        builder.RegisterType<CurrentProjectInformationProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<ApplicationDisplayVariablesProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<ApplicationDisplayTextResolver>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<ConnectedUsersProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<LicenceInformationProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // The application's setup settings, which the licence information reads.
        builder.RegisterType<ClientInfrastructure.ConfigurationServices.ApplicationSetupConfigurationProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<UserSettingsProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // Each resolution makes a new dialog provider. After activation, any of its properties
        // still unset are filled from the container when a matching service is registered.
        builder.RegisterType<ModalDialogProvider>()
            .AsImplementedInterfaces()
            .InstancePerDependency()
            .OnActivated(c =>
            {
                c.Context.InjectUnsetProperties(c.Instance);
            });

        builder.RegisterType<ProductEditionProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // Not registered: CalretecNewsFeedProvider (the vendor's online news feed) is declared nowhere and nothing reads a news feed.

        builder.RegisterType<KnowledgeBaseProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<AudioProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<CurrentServerDetailsProvider>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // Abstract units managers are excluded because they cannot be instantiated. Each concrete
        // one is shared under all its interfaces.
        builder
            .RegisterAssemblyTypes(typeof(IUnitsManager).Assembly)
            .Where(t => t.IsAssignableTo<IUnitsManager>() && !t.IsAbstract)
            .AsImplementedInterfaces()
            .SingleInstance();
    }
}
