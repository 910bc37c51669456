// Stand-in for Nancy.Bootstrappers.Autofac 1.x: AutofacNancyBootstrapper, a Nancy bootstrapper
// whose application container is an Autofac ILifetimeScope and which resolves modules from a
// child scope per request.
using System;
using Autofac;
using Nancy.Bootstrapper;
using Nancy.Routing;

namespace Nancy.Bootstrappers.Autofac
{
    /// <summary>
    /// Each request gets a child lifetime scope of the application container, in which the
    /// modules, metadata modules and startup tasks are registered per dependency (so their
    /// constructor arguments come from the application's registrations) together with the
    /// request's NancyContext, IRouteCacheProvider and IRootPathProvider. The scope is disposed
    /// when the request ends. The application container is disposed with the bootstrapper only
    /// when the bootstrapper built it itself.
    /// </summary>
    public abstract class AutofacNancyBootstrapper : NancyBootstrapperBase<ILifetimeScope>
    {
        private IContainer _ownContainer;

        /// <summary>By default an empty container of the bootstrapper's own.</summary>
        protected override ILifetimeScope GetApplicationContainer()
        {
            _ownContainer = new ContainerBuilder().Build();
            return _ownContainer;
        }

        protected override ILifetimeScope CreateRequestContainer(ILifetimeScope parent, NancyContext context)
        {
            return parent.BeginLifetimeScope(builder =>
            {
                foreach (var type in ModuleTypes)
                {
                    builder.RegisterType(type).AsSelf().As<INancyModule>().InstancePerDependency();
                }
                foreach (var type in MetadataModuleTypes)
                {
                    builder.RegisterType(type).AsSelf().InstancePerDependency();
                }
                foreach (var type in ApplicationStartupTypes)
                {
                    builder.RegisterType(type).AsSelf().As<IApplicationStartup>().InstancePerDependency();
                }
                builder.RegisterInstance(RouteCacheProvider).As<IRouteCacheProvider>();
                builder.RegisterInstance(RootPathProvider).As<IRootPathProvider>();
                if (context != null)
                {
                    builder.RegisterInstance(context).ExternallyOwned();
                }
            });
        }

        protected override object Resolve(ILifetimeScope container, Type type)
        {
            return container.Resolve(type);
        }

        public override void Dispose()
        {
            _ownContainer?.Dispose();
            _ownContainer = null;
            base.Dispose();
        }
    }
}
