/*
 * An Autofac module that registers Caliburn's locator, window manager and event aggregator as
 * singletons. It also registers every concrete IScreen in the UI assembly under its own type.
 */
using Autofac;
using Caliburn.Micro;
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public class ProductSelectorModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<ViewModelLocator>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .RegisterType<WindowManager>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .RegisterType<EventAggregator>()
                .AsImplementedInterfaces()
                .SingleInstance();

            // Screens are resolved by concrete type. Resolved from the root container, as
            // IoC.Resolve does, InstancePerLifetimeScope yields one shared instance per screen
            // type.
            builder
                .RegisterAssemblyTypes(typeof(IoC).Assembly)
                .Where(t => !t.IsAbstract)
                .Where(t => t.IsAssignableTo<IScreen>())
                .AsSelf()
                .InstancePerLifetimeScope();
        }
    }
}
