using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;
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

            // The cost estimate operations convert the open estimate's mode and what it represents through these.
            builder.RegisterType<ViewModels.CostEstimates.EstimateModeConversions.CostEstimateModeConverter>().As<ViewModels.CostEstimates.EstimateModeConversions.ICostEstimateModeConverter>().InstancePerDependency();
            builder.RegisterType<ViewModels.CostEstimates.CostEstimateRepresentsConverter>().As<ViewModels.CostEstimates.ICostEstimateRepresentsConverter>().InstancePerDependency();
            // The schedule screens read their items' and resources' properties through these (one per schedule kind).
            builder.RegisterAssemblyTypes(typeof(ViewModelsModule).Assembly)
                .Where(t => !t.IsAbstract)
                .AsClosedTypesOf(typeof(ViewModels.CostSchedules.ICostScheduleItemPropertyReferencer<>))
                .InstancePerDependency();

            // The projects screen runs the strategies of an operation (export, export to Expert
            // Project ...) that fit its selection; it receives all of them.
            builder.RegisterAssemblyTypes(typeof(ViewModelsModule).Assembly)
                .Where(t => !t.IsAbstract && typeof(IProjectOperationStrategy).IsAssignableFrom(t))
                .As<IProjectOperationStrategy>()
                .InstancePerDependency();

            // The pages of the cash flow scenario options dialog, each with the section it shows
            // (IAmCashFlowScenarioOptionsViewModelMetadata); every dialog gets its own pages.
            RegisterCashFlowScenarioOptionsPage<ScenarioAdvancedDeferredCostsOptionsViewModel>(builder, CashFlowScenarioOptionsSection.ScenarioAdvancedDeferredCostsOptions);
            RegisterCashFlowScenarioOptionsPage<ScenarioIncomeOptionsViewModel>(builder, CashFlowScenarioOptionsSection.ScenarioIncomeOptions);
            RegisterCashFlowScenarioOptionsPage<ScenarioAdvancedDeferredIncomeOptionsViewModel>(builder, CashFlowScenarioOptionsSection.ScenarioAdvancedDeferredIncomeOptions);

            RegisterConflictResolutionPages(builder, typeof(ViewModelsModule).Assembly.GetTypes());
        }

        /// <summary>
        /// The tabs of the paste conflict resolution popups among the types: each page serves the
        /// popup of its decisions (IAmAConflictResolutionViewModel&lt;TDecisions&gt;) and shows the
        /// section its name less "ViewModel" names (IConflictResolutionViewModelMetadata); every
        /// popup gets its own pages.
        /// </summary>
        public static void RegisterConflictResolutionPages(ContainerBuilder builder, params Type[] types)
        {
            builder.RegisterTypes(types)
                .Where(t => !t.IsAbstract && typeof(IAmAConflictResolutionViewModel).IsAssignableFrom(t))
                .As(t => t.GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IAmAConflictResolutionViewModel<>))
                    .Select(i => (Service)new TypedService(i)))
                .WithMetadata(nameof(IConflictResolutionViewModelMetadata.Section),
                    t => Enum.Parse(typeof(ResolutionSection), t.Name.Substring(0, t.Name.Length - "ViewModel".Length)))
                .InstancePerDependency();
        }

        private static void RegisterCashFlowScenarioOptionsPage<T>(ContainerBuilder builder, CashFlowScenarioOptionsSection section)
            where T : IAmACashFlowScenarioOptionsViewModel
        {
            builder.RegisterType<T>()
                .As<IAmACashFlowScenarioOptionsViewModel>()
                .WithMetadata(nameof(IAmCashFlowScenarioOptionsViewModelMetadata.Section), section)
                .InstancePerDependency();
        }
    }
}
