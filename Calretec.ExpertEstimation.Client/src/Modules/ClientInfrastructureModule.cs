using Autofac;
using Autofac.Core;
using Autofac.Features.ResolveAnything;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.UsageReporting;
using Calretec.ExpertEstimation.Client.Providers.Security;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.Security;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// The client's core services: metadata as interface views, the client's own classes on
    /// request, the event broker (with its message interceptors and the tracker of who subscribed
    /// in which lifetime scope), the user preference store, lifetime tracking, the window and
    /// layout managers and the security provider. Every component that handles broker events
    /// (IHandle) is subscribed to the broker when it is created, tracked by the lifetime scope it
    /// lives in, so closing a screen (its scope) ends its subscriptions.
    /// </summary>
    public class ClientInfrastructureModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Metadata as interface views (IViewModelMetadata, IPasteMetadata, IRibbonActionMetadata ...).
            builder.RegisterSource(new InterfaceMetadataRegistrationSource());

            // The client's own classes (rows, models, helpers built through their Factory delegates)
            // are created on request without a registration of their own.
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(type =>
                type.Assembly == typeof(ClientInfrastructureModule).Assembly
                || type.Assembly == typeof(IAmClientInfrastructureProject).Assembly));

            builder.RegisterAssemblyTypes(typeof(IMessageInterceptor).Assembly)
                .Where(t => !t.IsAbstract && typeof(IMessageInterceptor).IsAssignableFrom(t))
                .As<IMessageInterceptor>()
                .SingleInstance();
            builder.RegisterType<ClientEventBroker>().As<IClientEventBroker>().SingleInstance();
            builder.RegisterType<ClientEventBrokerSubscriptionTracker>().As<IClientEventBrokerSubscriptionTracker>().SingleInstance();

            builder.RegisterType<UserPreferenceStore>().As<IUserPreferenceStore>().SingleInstance();

            builder.RegisterType<LifetimeTracker>().As<ILifetimeTracker>().SingleInstance();
            builder.RegisterType<LifetimeReference>().As<ILifetimeReference>().InstancePerLifetimeScope();

            builder.RegisterType<ModalWindowManager>().As<IModalWindowManager>().SingleInstance();
            builder.RegisterType<ThemedWindowManager>().As<IWindowManager>().SingleInstance();
            builder.RegisterType<LayoutManager>().As<ILayoutManager>().SingleInstance();
            builder.RegisterType<ViewModelUserSettingsManager>().As<IViewModelUserSettingsManager>().SingleInstance();
            builder.RegisterType<GridLayoutManager>().As<IGridLayoutManager>().SingleInstance();
            builder.RegisterType<PivotGridLayoutManager>().As<IPivotGridLayoutManager>().SingleInstance();

            builder.RegisterType<ExpertEstimationSecurityProvider>().As<ISecurityProvider>().SingleInstance();

            // Ribbons: each screen's ribbon is built from the actions registered for it.
            builder.RegisterType<RibbonBuilderService>().As<IRibbonBuilderService>();
            builder.RegisterType<RibbonActionStateContextBuilder>().As<IRibbonActionStateContextBuilder>();
            // Each screen's own ribbon manager, made through RibbonActionManager.Factory.
            builder.RegisterType<ClientInfrastructure.ViewModels.RibbonActionManager>().As<ClientInfrastructure.ViewModels.IRibbonActionManager>();
            builder.RegisterType<UsageLog>().As<IUsageLog>().SingleInstance();
        }

        protected override void AttachToComponentRegistration(IComponentRegistry componentRegistry, IComponentRegistration registration)
        {
            registration.Activated += (sender, e) =>
            {
                if (e.Instance is IHandle handler)
                {
                    e.Context.Resolve<IClientEventBrokerSubscriptionTracker>()
                        .SubscribeAndTrack(e.Context.Resolve<ILifetimeScope>(), handler);
                }
            };
        }
    }
}
