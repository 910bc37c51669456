using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Modules
{
    public static class ViewModelRegistrationExtensions
    {
        /// <summary>
        /// Registers every concrete view model of the module's assembly as itself and as
        /// <see cref="ViewModel"/>, one instance per resolve, with its type as the
        /// "ViewModelType" metadata (<see cref="IViewModelMetadata"/>).
        /// </summary>
        public static void RegisterAllViewModels<TModule>(this ContainerBuilder builder)
        {
            builder.RegisterAssemblyTypes(typeof(TModule).Assembly)
                .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(ViewModel).IsAssignableFrom(t))
                .AsSelf()
                .As<ViewModel>()
                .WithMetadata(nameof(IViewModelMetadata.ViewModelType), t => t)
                .InstancePerDependency();
        }
    }
}
