/*
 * Builds the single Autofac container that the CLI resolves its services from. Modules found in
 * the core and CLI assemblies are registered first, then the explicit registrations, which Autofac
 * makes the default for the same service because the last registration wins. LetThereBeIoC must
 * run before Resolve, since Container stays null until then.
 */
using Autofac;
using Autofac.Builder;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Services;
using Serilog;
using Module = System.Reflection.Module;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public static class IoC
    {
        public static IContainer Container { get; private set; }

        /// <summary>
        /// This is where we tell auotofac about all our Dependencies.
        /// </summary>
        public static void LetThereBeIoC(ContainerBuildOptions options = ContainerBuildOptions.None)
        {
            var builder = new ContainerBuilder();
            builder.RegisterAssemblyModules(typeof(CoreAutofacModule).Assembly);
            builder.RegisterAssemblyModules(System.Reflection.Assembly.GetExecutingAssembly());
            builder.RegisterInstance(SerilogBootstrap.GetLoggerConsole()).As<ILogger>().SingleInstance();
            builder.RegisterType<OfflineInstallService>().AsSelf();
            // Single instance, so the extranet override set in ExecuteCommand is seen by every
            // later consumer in the same run.
            builder.RegisterType<AppConfig>().As<IApplicationConfiguration>().SingleInstance();
            builder.RegisterType<OfflineInstallService>().InstancePerDependency();
            builder.RegisterType<UserAccessControl>().As<IUserAccessControl>().SingleInstance();
            // Single instance, so the Word check and the menu order it keeps last for the whole
            // run.
            builder.RegisterType<LicenceAgreementProcessor>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<WebRequestService>().As<IWebRequestService>().InstancePerDependency();
            Container = builder.Build(options);
        }

        /// <summary>
        /// Resolve an instance of the provided type from the container.
        /// </summary>
        /// <typeparam name="T">Type of resolved service.</typeparam>
        public static T Resolve<T>() => Container.Resolve<T>();
    }
}
