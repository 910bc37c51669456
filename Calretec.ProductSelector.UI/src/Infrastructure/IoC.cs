/*
 * Builds the application's single Autofac container and exposes it through a static property. It
 * first pulls in every Autofac module from the core assembly and from this assembly, including
 * ProductSelectorModule. It then registers the shared logger and the UI services, mostly as
 * singletons. Anything resolved through Resolve must wait until LetThereBeIoC has run once.
 * Registrations made here come after the modules, so where both register a service, Autofac's
 * last-registration-wins rule makes these the defaults.
 */
using Autofac;
using Autofac.Builder;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.UI.Builders;
using Calretec.ProductSelector.Cli.Infrastructure;
using Serilog;
using System.Reflection;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public static class IoC
    {
        /// <summary>
        /// Stays null until LetThereBeIoC runs. Calling it again replaces the container with a
        /// newly built one.
        /// </summary>
        public static IContainer Container { get; private set; }

        public static void LetThereBeIoC(ContainerBuildOptions options = ContainerBuildOptions.None)
        {
            var builder = new ContainerBuilder();
            builder.RegisterAssemblyModules(typeof(CoreAutofacModule).Assembly);
            // The executing assembly is the one holding this class, so its Module subclasses are
            // loaded here, ProductSelectorModule among them.
            builder.RegisterAssemblyModules(Assembly.GetExecutingAssembly());
            // GetLoggerWpf also assigns the global Log.Logger, so the static Log calls elsewhere
            // write to this same logger from this point on.
            builder
                .RegisterInstance(SerilogBootstrap.GetLoggerWpf())
                .As<ILogger>()
                .SingleInstance();
            builder.RegisterType<UserPreferenceStore>()
                .AsImplementedInterfaces()
                .SingleInstance();
            builder
                .RegisterType<WebRequestService>()
                .AsImplementedInterfaces()
                .InstancePerDependency();
            builder.RegisterType<ProductDescriptionViewModelBuilder>()
               .AsImplementedInterfaces()
               .InstancePerDependency();
            // ProductSelectorModule registers Caliburn's plain WindowManager as IWindowManager.
            // This later registration overrides it, so every IWindowManager resolved from the
            // container is a ThemedWindowManager.
            builder.RegisterType<ThemedWindowManager>()
               .As<Caliburn.Micro.IWindowManager>()
               .SingleInstance();
            builder.RegisterType<LicenceAgreementLocator>()
               .AsImplementedInterfaces()
               .InstancePerDependency();
            builder
                .RegisterType<EmailHelper>()
                .AsImplementedInterfaces()
                .SingleInstance();
            builder
                .RegisterType<InstallationServices>()
                .AsImplementedInterfaces()
                .SingleInstance();
            builder
                .RegisterType<UserAccessControl>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<DevExpress.Xpf.Core.DXMessageBoxService>()
                .As<DevExpress.Mvvm.IMessageBoxService>()
                .SingleInstance();

            builder.RegisterType<DevExpress.Mvvm.UI.OpenFileDialogService>()
                .As<DevExpress.Mvvm.IOpenFileDialogService>()
                .SingleInstance();

            builder.RegisterType<AppConfig>()
                .As<IApplicationConfiguration>()
                .SingleInstance();
            builder.RegisterType<LicenceAgreementProcessor>()
               .AsImplementedInterfaces()
               .SingleInstance();
            Container = builder.Build(options);
        }

        /// <summary>
        /// Throws a NullReferenceException if LetThereBeIoC has not run yet, because Container is
        /// still null.
        /// </summary>
        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }
    }
}
