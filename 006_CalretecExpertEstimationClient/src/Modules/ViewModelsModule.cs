using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// Registers the client's view models as themselves and as ViewModel, with their type as the
    /// IViewModelMetadata metadata, as the report module does for its own; consumers such as the
    /// reports' ribbon strategy receive them through the interface metadata source
    /// (ClientInfrastructureModule).
    /// </summary>
    public class ViewModelsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterAllViewModels<ViewModelsModule>();
        }
    }
}
