using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonFactors;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets;
using Calretec.ExpertEstimation.Client.Features.DataRelay;
using Calretec.ExpertEstimation.Client.Features.ExcelExport;
using Calretec.ExpertEstimation.Client.Features.Licencing;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import.CatsValidationRules;
using Calretec.ExpertEstimation.ClientInfrastructure.Database;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Autofac;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Utils;
using Storage;
using Storage.Contexts;
using Storage.Interfaces;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// Autofac module that registers the client's feature services. Types registered with
    /// AsImplementedInterfaces are resolvable only through their interfaces, never by their
    /// concrete class.
    /// </summary>
    public class FeaturesModule : Module
    {
        /// <summary>
        /// If two registrations expose the same interface, Autofac resolves the one registered
        /// last. Reordering these calls can therefore change which implementation consumers get.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            LoadImportFeatures(builder);

            // The next three are single instances, so every consumer shares one object and any
            // state it holds lasts as long as the container.
            builder.RegisterType<LockManager>().AsImplementedInterfaces().SingleInstance();
            // One lock behaviour per screen: it holds that screen's lock.
            builder.RegisterType<Features.Locking.Behaviours.ViewModelLockBehaviour>().As<Features.Locking.Behaviours.IViewModelLockBehaviour>().InstancePerDependency();
            builder.RegisterType<Features.Locking.Behaviours.SharedViewModelLockBehaviour>().As<Features.Locking.Behaviours.ISharedViewModelLockBehaviour>().InstancePerDependency();
            builder.RegisterType<ConnectedClientManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<RecentProjectProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ProrataProcessor>().AsImplementedInterfaces().InstancePerDependency();
            // Checks the name and reference of a user column against the project's other user columns.
            builder.RegisterType<Validation.ModelValidators.UserColumnValidator>().As<ClientInfrastructure.Validation.ModelValidators.IUserColumnValidator>().InstancePerDependency();
            // Whether the cost estimate of an item in a state is read only (the project's workflow properties).
            builder.RegisterType<HelperServices.CostEstimates.CostEstimateClientHelperService>().AsImplementedInterfaces().InstancePerDependency();
            // The rows of the spreadsheets properties pane: the elements linked to the selected spreadsheets' named cells.
            builder.RegisterType<HelperServices.Spreadsheets.SpreadsheetLinkItemLoader>().AsImplementedInterfaces().InstancePerDependency();
            // Each estimate screen configures its own add-resource helper (action, cancel routine, name, filter).
            builder.RegisterType<HelperServices.AddResource.InteractiveAddResourceHelper>().As<HelperServices.AddResource.IInteractiveAddResourceHelper>().InstancePerDependency();
            // The subcontractor comparison helper services and the lump sum distribution strategies
            // (resolved together as IEnumerable<IDistributeLumpSumValueStrategy>).
            builder.RegisterAssemblyTypes(typeof(FeaturesModule).Assembly)
                .Where(t => !t.IsAbstract && t.Namespace == typeof(HelperServices.SubcontractorComparison.IDistributeLumpSumValueStrategy).Namespace
                    && (t.IsAssignableTo<HelperServices.IHelperService>() || t.IsAssignableTo<HelperServices.SubcontractorComparison.IDistributeLumpSumValueStrategy>()))
                .AsImplementedInterfaces()
                .InstancePerDependency();
            // Resolves the tokenised named cells of a managed define's spreadsheet link (the link name cell actions), as the server does.
            builder.RegisterType<Calretec.ExpertEstimation.Services.TokenisedNameCellResolutionService>().AsImplementedInterfaces().InstancePerLifetimeScope();
            // Not registered: ProductEditionService (asks the vendor licence server for editions) is declared nowhere and nothing asks for IProductEditionService.
            // Open generics are closed per request. Asking for the interface over a given T builds
            // a new instance of that closed type on every resolve.
            builder.RegisterGeneric(typeof(PathExtractor<>)).AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterGeneric(typeof(Finder<>)).AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterGeneric(typeof(BlockDetector<>)).AsImplementedInterfaces().InstancePerDependency();

            LoadCopyPasteFeatures(builder);
            LoadAutosaveFeatures(builder);
            LoadDataRelayFeatures(builder);
            LoadSaveConfigurationFeatures(builder);
        }

        private void LoadCopyPasteFeatures(ContainerBuilder builder)
        {
            // The conflict extractors and paste data processors each processor and aggregator runs
            // in ProcessOrder are found by scan and resolved through their interfaces
            // (IEnumerable<I...ConflictExtractor>, IEnumerable<IProcess...PasteData>). A class derived
            // from another concrete strategy is registered only under the interfaces it adds, so the
            // base strategy does not run twice.
            builder.RegisterAssemblyTypes(typeof(FeaturesModule).Assembly)
                .Where(t => t is { IsAbstract: false } && t.IsAssignableTo<IHaveAProcessOrder>())
                .As(t => t.BaseType is { IsAbstract: false } baseType
                    ? t.GetInterfaces().Except(baseType.GetInterfaces())
                    : t.GetInterfaces())
                .InstancePerDependency();
            builder.RegisterType<ResourceTemplateConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            // The conflict extractors' default decisions (from the user's paste options).
            builder.RegisterType<Features.CopyPaste.ConflictResolutionDecisionsMapper.ConflictResolutionDefaultDecisionsResolutionService>().AsImplementedInterfaces().InstancePerDependency();
            // Not registered (declared nowhere): ResourceConflictResolutionProcessor, GlobalDefineConflictResolutionProcessor, CostEstimateConflictResolutionProcessor, AllMatrixTemplateConflictResolutionProcessor, AllCarbonFactorsConflictResolutionProcessor, AllCarbonFactorsConflictExtractor.
            builder.RegisterType<TakeOffSetConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ProjectCurrencyConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            // The only single instance in this group, so all paste processors, which are created
            // fresh per resolve, share one clipboard manager.
            builder.RegisterType<ClipboardManager>().AsImplementedInterfaces().SingleInstance();
            // The grids' clipboard contexts: one per screen scope, shared by the screen (which gives
            // it its lock scope) and the copy and paste actions of the screen's ribbon.
            builder.RegisterAssemblyTypes(typeof(FeaturesModule).Assembly)
                .Where(t => !t.IsAbstract)
                .AsClosedTypesOf(typeof(IClipboardContext<,>))
                .InstancePerLifetimeScope();
            builder.RegisterType<CodeConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MetricCalculationSheetConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MetricCalculationSheetConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MetricCalculationSheetResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MetricConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllMetricConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MetricResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllResourceConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllTakeOffSetConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<TakeOffSetConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<TakeOffSetResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ResourceConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ResourceResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<CostScheduleCostEstimateConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllGroupResourceConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<CostEstimateConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<CostScheduleConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<CostScheduleResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllCostScheduleConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<CostEstimateResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllGlobalDefineConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<GlobalDefineConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<GlobalDefinePasteResultsAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<PasteDataCheck>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MatrixItemConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MatrixDetailConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<MatrixItemResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<CarbonFactorPasteDataProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllCarbonProfilesConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<AllCarbonProfilesConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<CarbonProfilePasteDataProcessor>().AsImplementedInterfaces().InstancePerDependency();
        }

        private void LoadImportFeatures(ContainerBuilder builder)
        {
            builder.RegisterType<VOProjectImporter>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<DotNetProjectImporter>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ImportExeInvoker>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<ExcelWriter>().AsImplementedInterfaces().InstancePerDependency();
            // Not registered: MatrixWriteCommands (matrix Excel export) is declared nowhere and nothing asks for it.
            // Every class in this assembly that implements IValidateCatsXml is picked up. A new
            // validator takes effect just by being added, and consumers of
            // IEnumerable<IValidateCatsXml> receive all of them.
            builder.RegisterAssemblyTypes(typeof(FeaturesModule).Assembly)
                .Where(t => t.IsAssignableTo<IValidateCatsXml>())
                .AsImplementedInterfaces()
                .InstancePerDependency();
            builder.RegisterType<CatsXmlProjectImporter>().AsImplementedInterfaces().InstancePerDependency();
        }

        private void LoadAutosaveFeatures(ContainerBuilder builder)
        {
            // Registered AsSelf only, so it must be requested by its concrete type. Its interfaces
            // are not exposed.
            builder.RegisterType<CostEstimateAutosaver>().AsSelf().InstancePerDependency();
            builder.RegisterType<CostEstimateAutosaveRepository>().As<ICostEstimateAutosaveRepository>()
                .InstancePerDependency();
            // This runs while the module loads, before the container is built. The file lives
            // under BaseUserDataPath in a CostEstimateAutosave folder.
            Storage.Constants.CreateConnectionString(Path.Combine(CommonConstants.BaseUserDataPath, "CostEstimateAutosave", "Autosave.db"), LiteDbConnectionMode.Exclusive);

            // SingleInstance on an open generic yields one instance per closed type. For example,
            // DataContext<A> and DataContext<B> are separate objects, each kept for the
            // container's lifetime.
            builder.RegisterGeneric(typeof(DataContext<>)).As(typeof(IDataContext<>)).SingleInstance();
        }

        private void LoadDataRelayFeatures(ContainerBuilder builder)
        {
            // The data relay property scoring and ranking services and the source item builder are left out of the build (declared nowhere).
            builder.RegisterType<DataRelayConflictExtractor>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<DataRelayCostScheduleConflictResultAggregator>().AsImplementedInterfaces().InstancePerDependency();
            builder.RegisterType<DataRelayConflictResolutionProcessor>().AsImplementedInterfaces().InstancePerDependency();
        }

        private void LoadSaveConfigurationFeatures(ContainerBuilder builder)
        {
            builder.RegisterGeneric(typeof(SavedConfigurationRepository<>)).As(typeof(ISavedConfigurationRepository<>)).InstancePerDependency();
            // Unlike the autosave database, this file sits under UserDataPath, not
            // BaseUserDataPath. The string is computed once, at registration.
            var connectionString = Storage.Constants.GetConnectionString(Path.Combine(CommonConstants.UserDataPath, "LocalConfig.db"), LiteDbConnectionMode.Exclusive);
            // The parameter is matched by name. If the constructor's parameter is no longer called
            // connectionString, Autofac tries to resolve a string from the container and
            // resolution fails. As a single instance, the same repository and connection string
            // serve every consumer.
            builder.RegisterType<LiteDbRepository>().As<ILiteDbRepository>().WithParameter("connectionString", connectionString).SingleInstance();
        }
    }
}
