/*
 * Builds the application's single Autofac container and keeps it in a static property that other
 * code, such as the view model locator, resolves from directly. LetThereBeIoC must run before any
 * resolution, because Container is null until then. Registrations come from three sources: Autofac
 * modules in the executing assembly, assembly scans, and explicit per-type registrations. Each
 * registration's lifetime decides whether callers share an instance or get a fresh one.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Caliburn.Micro;
using System.IO.Abstractions;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.Builders;
using Calretec.ProductSelector.UI.Engine;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Services;
using Calretec.ProductSelector.UI.Engine.ComponentDownloaders;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Engine.ProductInstallerLocators;
using Calretec.ProductSelector.UI.Engine.Utilities;

namespace Calretec.ProductSelector.UI
{
    using System.Linq;

    public static class IoC
    {
        public static IContainer Container { get; private set; }

        /// <summary>
        /// The options pass straight to Build, and calling this again replaces Container with a
        /// newly built container.
        /// </summary>
        public static void LetThereBeIoC(ContainerBuildOptions options = ContainerBuildOptions.None)
        {
            var builder = new ContainerBuilder();

            // Picks up every Autofac module type declared in the executing assembly, so
            // registrations can also live outside this method.
            builder.RegisterAssemblyModules(System.Reflection.Assembly.GetExecutingAssembly());

            // One logger for the whole process, so state set by Initialize, such as the base path,
            // is seen by every consumer.
            builder.RegisterType<Log4NetLog>().AsImplementedInterfaces().SingleInstance();
            // The engines are per-dependency, so each resolution builds a new engine with fresh
            // dependencies of its own.
            builder.RegisterType<InstallEngine>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<UninstallEngine>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ComponentInstallEngine>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<UpgradeEngine>().AsImplementedInterfaces().InstancePerDependency();
            // Registers every concrete type in this assembly that implements
            // IComponentInstallerLocator under that interface. Each one carries metadata read from
            // its InstallTypeAttribute, so consumers can select locators by installation type.
            builder.RegisterAssemblyTypes(typeof(IoC).Assembly)
                .Where(t => !t.IsAbstract)
                .Where(t => t.IsAssignableTo<IComponentInstallerLocator>())
                .As<IComponentInstallerLocator>()
                .WithMetadataFrom<InstallTypeAttribute>()
                .InstancePerDependency();

            // Every concrete screen is registered as its own type. ViewModelLocator resolves from
            // the root container, which makes the lifetime scope here the root, so each screen
            // type is effectively created once and reused on later navigations.
            builder.RegisterAssemblyTypes(typeof(IoC).Assembly)
                .Where(t => !t.IsAbstract)
                .Where(t => t.IsAssignableTo<IScreen>())
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<InstallContextFactory>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<InstallActionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ComponentInstaller>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ShortcutFactory>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<IsolatedStorageUserPreferenceStore>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<WebRequestService>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ProductService>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ComponentLocator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ProgressReporter>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<Extractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ProductDescriptionViewModelBuilder>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<FileSystem>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<InstallationInformationFactory>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<UpgradeInformationFactory>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<InstallContextFactory>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<Backup>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<DXWindowManager>().As<IWindowManager>().SingleInstance();
            builder.RegisterType<LicenceAgreementLocator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<WebClientAdaptor>().As<IWebClient>().InstancePerDependency();
            builder.RegisterType<HttpClientFactory>().As<IHttpClientFactory>().InstancePerDependency();
            // Singletons are built on first resolution and keep the dependencies they receive
            // then. A per-dependency service injected into one of them, such as the web request
            // service, therefore lives as long as the container.
            builder.RegisterType<DateTimeProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ComponentDownloadUriService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ComponentUpgradeReleaseNotesService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<UriExistsService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ComponentRetriever>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<LicenceAgreementProcessor>().AsImplementedInterfaces().SingleInstance();


            Container = builder.Build(options);
        }
    }
}
