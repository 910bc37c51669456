using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// Registers the client's view models as themselves and as ViewModel, with their type as the
    /// IViewModelMetadata metadata, as the report module does for its own; consumers such as the
    /// reports' ribbon strategy receive them through the interface metadata source
    /// (ClientInfrastructureModule); and the project operation strategies of the projects screen.
    /// </summary>
    public class ViewModelsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterAllViewModels<ViewModelsModule>();

            // The projects screen runs the strategies of an operation (export, export to Expert
            // Project ...) that fit its selection; it receives all of them.
            builder.RegisterAssemblyTypes(typeof(ViewModelsModule).Assembly)
                .Where(t => !t.IsAbstract && typeof(IProjectOperationStrategy).IsAssignableFrom(t))
                .As<IProjectOperationStrategy>()
                .InstancePerDependency();
        }
    }
}
