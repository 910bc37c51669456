/*
 * Registers the server's domain components with Autofac and builds the three embedded ESENT stores
 * for projects, attachments and archived projects. The static constructor fixes the three database
 * file paths and reads the RunInMemory setting. Load then registers either single-instance
 * in-memory sessions, or per-dependency ESENT sessions that wrap singleton named stores. Each
 * store is built lazily by its Create method. When InitialiseDatabase is true, that method ensures
 * the schema and, on two specific ESENT errors, defragments or recovers the file; any other error
 * is rethrown. The remaining registrations scan assemblies by interface or base type, and some
 * attach attribute-derived metadata through the static Get…Metadata methods so consumers can
 * select an implementation by key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.API;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Calculators;
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.UndoSteps;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Controller;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;
using Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies;
using Calretec.ExpertEstimation.Domain.ResultComparers;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Services;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.AccrualPaymentDateGenerators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers;
using Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Serilog;
using Calretec.ExpertEstimation.Domain.Repositories.Conversations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Server.Modules
{
    /// <summary>
    /// UseInMemoryDatabase must be set before Load runs, because Load reads it once to choose
    /// between two sets of session registrations. InitialiseDatabase only has to be set before the
    /// first session is resolved, because it is read when a store is created.
    /// </summary>
    public class DomainModule : Autofac.Module
    {
        /// <summary>
        /// Full file paths, set once by the static constructor. They are passed both to the
        /// sessions and to the schema, repair and defragment steps, so every step works on the same
        /// file.
        /// </summary>
        private static readonly string _projectsDatabasePath;
        private static readonly string _attachmentsDatabasePath;
        private static readonly string _archiveProjectsDatabasePath;

        /// <summary>
        /// Runs once, before the first use of the type. InitialiseDatabase starts as true.
        /// In-memory mode is switched on only when the RunInMemory setting is present and true,
        /// because the lookup falls back to false.
        /// </summary>
        static DomainModule()
        {
            _projectsDatabasePath = Path.Combine(FolderPaths.ProjectsDatabase, "Projects.edb");
            _attachmentsDatabasePath = Path.Combine(FolderPaths.AttachmentsDatabase, "Attachments.edb");
            _archiveProjectsDatabasePath = Path.Combine(FolderPaths.ArchiveProjectsDatabase, "ArchiveProjects.edb");

            InitialiseDatabase = true;

            if (ApplicationConfigurationHelper.GetValueOrDefault("RunInMemory", false))
            {
                SetUseInMemory();
            }
        }

        /// <summary>
        /// There is no matching call to turn the flag off; only the public property setter can
        /// clear it. Calling this after Load has run leaves the registrations already built
        /// unchanged.
        /// </summary>
        public static void SetUseInMemory()
        {
            UseInMemoryDatabase = true;
        }

        /// <summary>
        /// Read only in Load. Changing it afterwards has no effect on a container that has already
        /// been built.
        /// </summary>
        public static bool UseInMemoryDatabase { get; set; }

        /// <summary>
        /// Read by each Create…Store method. When false, the store is returned without a schema
        /// check, repair or Initialise call.
        /// </summary>
        public static bool InitialiseDatabase { get; set; }

        protected override void Load(ContainerBuilder builder)
        {
            // In-memory sessions are single instances, so all scopes share one set of data. On
            // disk, each resolve gets its own session instead.
            if (UseInMemoryDatabase)
            {
                // One shared in-memory instance serves every lifetime scope. Data written in one
                // scope is therefore visible in all others until the container is disposed.
                builder.Register(context => new InMemorySession())
                       .As<ISession>()
                       .SingleInstance();

                builder.Register(context => new InMemoryAttachmentSession())
                       .As<IAttachmentSession>()
                       .SingleInstance();

                builder.Register(context => new InMemoryArchiveProjectSession())
                    .As<IArchiveProjectSession>()
                    .SingleInstance();
            }
            else
            {
                // Each resolve gets its own session (repositories dispose the session they ask
                // for after every read, so a session shared by the scope would be ended under the
                // unit of work), but every session wraps the one shared store resolved by name.
                // The store, with its schema check and repair, is therefore first created when a
                // session is first resolved, not when Load runs.
                builder.Register(context => new EsentSession(context.ResolveNamed<EsentStore>("projectStore"), _projectsDatabasePath))
                       .As<ISession>()
                       .InstancePerDependency();

                // Same per-dependency pattern as the project session, but over the attachments
                // store and file.
                builder.Register(context => new EsentAttachmentSession(context.ResolveNamed<EsentStore>("attachmentStore"), _attachmentsDatabasePath))
                       .As<IAttachmentSession>()
                       .InstancePerDependency();

                // Same pattern again, over the archive store and file.
                builder.Register(context => new EsentArchiveProjectSession(context.ResolveNamed<EsentStore>("archiveProjectStore"), _archiveProjectsDatabasePath))
                    .As<IArchiveProjectSession>()
                    .InstancePerDependency();

                // Singleton, so the schema check and repair run at most once per container. The
                // registration is both named and AsSelf. Autofac gives an unnamed EsentStore
                // resolve the last registration for that service, which here is the archive store.
                builder.Register(c => CreateProjectStore())
                    .Named<EsentStore>("projectStore")
                    .AsSelf()
                    .SingleInstance();

                // Resolved by name from the attachment session factory above.
                builder.Register(c => CreateAttachmentStore())
                    .Named<EsentStore>("attachmentStore")
                    .AsSelf()
                    .SingleInstance();

                // Registered last of the three stores, so it is the one an unnamed EsentStore
                // resolve returns.
                builder.Register(c => CreateArchiveProjectStore())
                    .Named<EsentStore>("archiveProjectStore")
                    .AsSelf()
                    .SingleInstance();
            }

            // One instance per lifetime scope, shared by everything resolved in that scope.
            builder.RegisterType<CleanupUnrelatedNodeSecurity>()
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // A single instance for the whole container, so it outlives the per-scope calculators
            // it may work with.
            builder.RegisterType<CalculationScheduler>()
                .As<ICalculationScheduler>()
                .SingleInstance();

            // Every concrete IDoCalculations type is registered under all its interfaces. Each
            // carries "CalculationType" metadata listing its CalculatesAttribute values, so
            // consumers can filter calculators by the type they handle.
            builder.RegisterAssemblyTypes(typeof (IDoCalculations).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IDoCalculations>())
                .AsImplementedInterfaces()
                .WithMetadata(GetCalculationMetadata)
                .InstancePerLifetimeScope();

            // Per dependency, so each consumer gets its own instance.
            builder.RegisterType<AnticipatedValueCalculator>() 
                .AsImplementedInterfaces()
                .InstancePerDependency(); 

            // Registered only as IAccrualPaymentDateGenerator, not under other interfaces. The
            // "AccrualType" metadata lets a caller pick the generator for a given accrual type;
            // every such type must carry the attribute, or the metadata call throws.
            builder.RegisterAssemblyTypes(typeof(IAccrualPaymentDateGenerator).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IAccrualPaymentDateGenerator>())
                .As<IAccrualPaymentDateGenerator>()
                .WithMetadata(GetAccrualTypeMetadata)
                .InstancePerLifetimeScope();

            // Same scheme as the accrual generators, keyed by "Frequency". Each resolver must
            // carry ProgressClaimDateResolverAttribute.
            builder.RegisterAssemblyTypes(typeof(IProgressClaimDateResolver).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IProgressClaimDateResolver>())
                .As<IProgressClaimDateResolver>()
                .WithMetadata(GetProgressClaimFrequencyMetadata)
                .InstancePerLifetimeScope();

            // Any number of strategies can match. A consumer asking for a collection of the
            // interface receives every one of them.
            builder.RegisterAssemblyTypes(typeof(IGlobalDefineUsageStrategy).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IGlobalDefineUsageStrategy>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // Also registered AsSelf, so a locator can be resolved by its concrete class. Each
            // resolve creates a new instance.
            builder.RegisterAssemblyTypes(typeof(ILocateResourceAssignment).Assembly)
                .Where(type => !type.IsAbstract && type.IsAssignableTo<ILocateResourceAssignment>())
                .AsImplementedInterfaces()
                .AsSelf()
                .InstancePerDependency();

            // One controller for the whole container, shared across all scopes.
            builder.RegisterType<AggregateController>()
                .As<IAggregateController>()
                .SingleInstance();

            // Open generic definitions are skipped. Each repository is shared within a scope,
            // while the sessions it resolves are still created per dependency.
            builder.RegisterAssemblyTypes(typeof(IRepository).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IRepository>() && !t.IsGenericType)
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // registering all the domain services
            builder.RegisterAssemblyTypes(typeof(IAmDomainProject).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableToGeneric(typeof(IControllerService<>)) && !t.IsGenericType)
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // Registered only as IApiQueryFilter, with Field, Entity and RequestModel metadata
            // built by GetApiQueryFilterMetadata. The shape each filter type must have is
            // described at that method.
            builder.RegisterAssemblyTypes(typeof(IApiQueryFilter).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IApiQueryFilter>())
                .As<IApiQueryFilter>()
                .WithMetadata(GetApiQueryFilterMetadata)
                .InstancePerLifetimeScope();

            // Every concrete IHandleFacts type in the DomainFacts assembly is registered per
            // scope.
            builder.RegisterAssemblyTypes(typeof(DomainFacts).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IHandleFacts>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // Every concrete ICarryOutChecks type in the DomainChecks assembly is registered per
            // scope.
            builder.RegisterAssemblyTypes(typeof(DomainChecks).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<ICarryOutChecks>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // IDoCalculations types are excluded because the earlier scan already registers them
            // with their CalculationType metadata. Without the exclusion, each calculator would
            // get a second registration that has no metadata.
            builder.RegisterAssemblyTypes(typeof(DomainService).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<DomainService>() && !t.IsAssignableTo<IDoCalculations>())
            .AsImplementedInterfaces()
            .InstancePerLifetimeScope();

            // Import/export services are also registered AsSelf, and per dependency, so each
            // resolve, by interface or by class, gets a fresh instance.
            builder.RegisterAssemblyTypes(typeof(DomainService).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<ChatImportExportServiceBase>())
                .AsImplementedInterfaces()
                .AsSelf()
                .InstancePerDependency();

            // Concrete GenerateValuesBase types, per scope, under all their interfaces.
            builder.RegisterAssemblyTypes(typeof(DomainService).Assembly)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<GenerateValuesBase>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // When two registrations provide the same service, Autofac resolves the one registered
            // last, so where these helpers sit in the sequence matters.
            RegisterProjectAnalysisComponents(builder);
            RegisterResultComparerComponents(builder);

            RegisterChatComponents(builder);

            // One unit of work per lifetime scope, shared by the repositories and services
            // resolved in that scope.
            builder.RegisterType<UnitOfWork>()
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // A single manager for the whole container, while each resolve of IUndoableOperation
            // below produces a new operation.
            builder.RegisterType<UndoableOperationManager>()
                .As<IUndoableOperationManager>()
                .SingleInstance();

            builder.RegisterType<UndoableOperation>()
                .As<IUndoableOperation>()
                .InstancePerDependency();

            // Undo steps are registered only as their concrete type, so callers must resolve the
            // calvetro step class. Each resolve returns a new step.
            builder.RegisterAssemblyTypes(typeof (IUndoableOperationStep).Assembly)
                .Where(t => !t.IsAbstract && 
                    t.IsAssignableTo<IUndoableOperationStep>() && 
                    !t.IsGenericType)
                .AsSelf()
                .InstancePerDependency();

            // Mappers registered with no lifetime call use Autofac's default, a new instance per
            // dependency.
            builder.RegisterType<CodeMapper>()
                .As<ICodeMapper>();

            builder.RegisterType<CashFlowItemValuePerDayMapper>()
                .As<ICashFlowItemValuePerDayMapper>();

            builder.RegisterType<DirectCostCostEstimateMapper>()
                .As<IDirectCostCostEstimateMapper>();

            builder.RegisterType<OverheadCostCostEstimateMapper>()
                .As<IOverheadCostCostEstimateMapper>();

            builder.RegisterType<GroupResourceCostEstimateMapper>()
                .As<IGroupResourceCostEstimateMapper>();

            builder.RegisterType<ResourceMapper>()
                .As<IResourceMapper>();

            builder.RegisterType<ResourceUsageMapper>()
                .As<IResourceUsageMapper>();

            builder.RegisterType<ProjectMapper>()
                .As<IProjectMapper>();

            builder.RegisterType<DirectCostScheduleItemMapper>()
                .As<IDirectCostScheduleItemMapper>();

            builder.RegisterType<OverheadCostScheduleItemMapper>()
                .As<IOverheadCostScheduleItemMapper>();

            builder.RegisterType<CashFlowMapper>()
                .As<ICashFlowMapper>();

            builder.RegisterType<GlobalDefineMapper>()
                .As<IGlobalDefineMapper>();

            builder.RegisterType<RiskOpportunityItemMapper>()
                .As<IRiskOpportunityItemMapper>();

            builder.RegisterType<PostAdjustmentItemMapper>()
                .As<IPostAdjustmentItemMapper>();

            builder.RegisterType<CashFlowScenarioOptionsMapper>()
                .As<ICashFlowScenarioOptionsMapper>();

            builder.RegisterType<DirectCostItemSpreadMapper>()
                .As<IDirectCostItemSpreadMapper>();

            builder.RegisterType<PreAdjustmentItemMapper>()
                .As<IPreAdjustmentItemMapper>();

            // Fully qualified because an IProjectMapper from the ExpertProjectExport mappers
            // namespace, imported above, is also registered here. This registration binds the
            // JobpacExport interface of the same name.
            builder.RegisterType<Calretec.ExpertEstimation.Domain.Services.JobpacExport.JobpacExportProjectMapper>()
                .As<Calretec.ExpertEstimation.Domain.Services.JobpacExport.IProjectMapper>();

            // Default lifetime, so a new instance per dependency.
            builder.RegisterType<CodeAllocationCalculatorDomainService>()
                .As<ICodeAllocationCalculatorDomainService>();

            // The calculators from here down to the schedule-line updaters are all per dependency,
            // so no state is shared between consumers.
            builder.RegisterType<GroupResourceCalculator>() 
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<BaseResourceCalculator>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<CarbonFactorCalculator>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<DirectCostScheduleItemCalculator>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<ScheduleItemResourceUsageCalculator>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<OverheadCostScheduleItemCalculator>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<IncomingCostScheduleItemParentIdEvaluator>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<MoveDirectScheduleLinePropertyUpdater>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            builder.RegisterType<MoveOverheadScheduleLinePropertyUpdater>()
                .AsImplementedInterfaces()
                .InstancePerDependency();

            // A single instance, so whatever it caches is shared by all scopes for the life of the
            // container.
            builder.RegisterType<TakeOffAttributeCacheManager>()
                .AsImplementedInterfaces()
                .SingleInstance();

            // Shared within a scope.
            builder.RegisterType<TokenisedNameCellResolutionService>()
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// One instance of each comparer serves every scope and thread that resolves it.
        /// </summary>
        private void RegisterResultComparerComponents(ContainerBuilder builder)
        {
            builder.RegisterType<CostEstimateLineCalculationResultComparer>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<CostEstimateCalculationResultComparer>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<BaseResourceCalculationResultComparer>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<GroupResourceCalculationResultComparer>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<ProjectMessageEqualityComparer>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<DirectCostScheduleItemCalculationResultComparer>()
                 .AsImplementedInterfaces()
                 .SingleInstance();

            builder.RegisterType<OverheadCostScheduleItemCalculationResultComparer>()
                .AsImplementedInterfaces()
                .SingleInstance();


        }

        /// <summary>
        /// All analysis components come from the DomainService assembly and live per scope. Within
        /// a scope, factories and strategies share instances.
        /// </summary>
        private static void RegisterProjectAnalysisComponents(ContainerBuilder builder)
        {
            var assemblyInstance = typeof(DomainService).Assembly;

            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<ISectionItemsFactory>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IItemFactory>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IScheduleLookupFactory>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IResourceResultLookupFactory>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IResourceTypeCategoryLookupFactory>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IItemGroupingFactory>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IGroupingStrategyLookupFactory>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // Every concrete IGroupingStrategy is registered under all its interfaces, so a
            // collection resolve returns all of them.
            builder.RegisterAssemblyTypes(assemblyInstance)
                .Where(t => !t.IsAbstract && t.IsAssignableTo<IGroupingStrategy>())
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Unlike the scanned repositories, these repositories are per dependency. If either also
        /// implements IRepository, the earlier scan registers it too. Because this registration
        /// comes later, a single resolve of IUserRepository or IConversationRepository gets this
        /// per-dependency one.
        /// </summary>
        private void RegisterChatComponents(ContainerBuilder builder)
        {
            builder.RegisterType<ConversationUpdateDomainService>().As<IConversationUpdateDomainService>().InstancePerDependency();
            builder.RegisterType<ConversationQueryDomainService>().As<IConversationQueryDomainService>().InstancePerDependency();
            builder.RegisterType<UserUpdateDomainService>().As<IUserUpdateDomainService>().InstancePerDependency();
            builder.RegisterType<UserQueryDomainService>().As<IUserQueryDomainService>().InstancePerDependency();
            builder.RegisterType<UserRepository>().As<IUserRepository>().InstancePerDependency();
            builder.RegisterType<ConversationRepository>().As<IConversationRepository>().InstancePerDependency();
        }

        /// <summary>
        /// Builds the Projects store. Schema creation and repair happen only when
        /// InitialiseDatabase is true.
        /// </summary>
        private EsentStore CreateProjectStore()
        {
            var projectsSiteStore = new EsentStore("Projects", FolderPaths.ProjectsDatabase);

            if (InitialiseDatabase)
            {
                // Captured once, so every clock read the schema creator makes returns the same
                // instant.
                var now = DateTime.UtcNow;
                var schemaCreator = new ProjectStoreSchemaCreator(
                    () => now, GetServerVersion(), "2");

                try
                {
                    // Ensures the schema in the database file. Only the two ESENT errors handled
                    // below are treated as repairable.
                    schemaCreator.Ensure(_projectsDatabasePath);
                }
                catch (Microsoft.Isam.Esent.Interop.EsentErrorException e)
                {
                    if (e.Error == Microsoft.Isam.Esent.Interop.JET_err.SecondaryIndexCorrupted)
                    {
                        // After defragmenting, Ensure is not retried, and control continues to
                        // Initialise.
                        DefragmentDatabase(_projectsDatabasePath);
                    }
                    else if (e.Error == Microsoft.Isam.Esent.Interop.JET_err.DatabaseDirtyShutdown)
                    {
                        // Recovery after a dirty shutdown, also followed directly by Initialise
                        // rather than a second Ensure.
                        EsentOperations.Recover(_projectsDatabasePath);
                    }
                    else
                    {
                        // A bare throw rethrows the original exception with its stack, so the
                        // failure surfaces on the resolve that triggered store creation.
                        throw;
                    }
                }

                projectsSiteStore.Initialise();
            }

            return projectsSiteStore;
        }

        /// <summary>
        /// Reads the version from the assembly that contains this module. It is the version passed
        /// to the project schema creator.
        /// </summary>
        public static Version GetServerVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// Same flow as the project store, except the schema creator takes no clock or version
        /// arguments.
        /// </summary>
        private EsentStore CreateAttachmentStore()
        {
            var attachmentsSiteStore = new EsentStore("Attachments", FolderPaths.AttachmentsDatabase);

            if (InitialiseDatabase)
            {
                var schemaCreator = new AttachmentStoreSchemaCreator();

                try
                {
                    schemaCreator.Ensure(_attachmentsDatabasePath);
                }
                catch (Microsoft.Isam.Esent.Interop.EsentErrorException e)
                {
                    if (e.Error == Microsoft.Isam.Esent.Interop.JET_err.SecondaryIndexCorrupted)
                    {
                        DefragmentDatabase(_attachmentsDatabasePath);
                    }
                    else if (e.Error == Microsoft.Isam.Esent.Interop.JET_err.DatabaseDirtyShutdown)
                    {
                        EsentOperations.Recover(_attachmentsDatabasePath);
                    }
                    else
                    {
                        throw;
                    }
                }

                attachmentsSiteStore.Initialise();
            }

            return attachmentsSiteStore;
        }

        /// <summary>
        /// Same flow again, for the archive projects file.
        /// </summary>
        private EsentStore CreateArchiveProjectStore()
        {
            var archiveProjectsSiteStore = new EsentStore("ArchiveProjects", FolderPaths.ArchiveProjectsDatabase);

            if (InitialiseDatabase)
            {
                var schemaCreator = new ArchiveProjectStoreSchemaCreator();

                try
                {
                    schemaCreator.Ensure(_archiveProjectsDatabasePath);
                }
                catch (Microsoft.Isam.Esent.Interop.EsentErrorException e)
                {
                    if (e.Error == Microsoft.Isam.Esent.Interop.JET_err.SecondaryIndexCorrupted)
                    {
                        DefragmentDatabase(_archiveProjectsDatabasePath);
                    }
                    else if (e.Error == Microsoft.Isam.Esent.Interop.JET_err.DatabaseDirtyShutdown)
                    {
                        EsentOperations.Recover(_archiveProjectsDatabasePath);
                    }
                    else
                    {
                        throw;
                    }
                }

                archiveProjectsSiteStore.Initialise();
            }

            return archiveProjectsSiteStore;
        }

        /// <summary>
        /// Runs the system esentutl tool with /d on the file and blocks until it exits. The first
        /// log line is written even when the path is null, empty or missing, in which case the
        /// method returns without doing anything.
        /// </summary>
        private void DefragmentDatabase(string databasePath)
        {
            Log.Information($"[DM] Defragmenting database: {databasePath}");

            if (databasePath.IsNullOrEmpty() || !File.Exists(databasePath))
            {
                return;
            }

            // The path is wrapped in quotes so paths containing spaces reach the tool as a single
            // argument.
            var arguments = "/d \"" + databasePath + "\"";
            var proc = new Process()
            {
                StartInfo =
                {
                    FileName = "esentutl.exe",
                    Arguments = arguments,
                    RedirectStandardOutput = true,
                    CreateNoWindow = false,
                    UseShellExecute = false
                },
            };

            // Output redirection requires UseShellExecute to be false. The output is read to the
            // end before WaitForExit, as .NET guidance advises, so a full output buffer cannot
            // block the child process. The text itself is discarded.
            proc.Start();
            proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();

            // The exit code is not read, so "Complete" is logged whatever the tool reports.
            Log.Information($"[DM] Defragmenting database: {databasePath} - Complete");
        }

        /// <summary>
        /// Collects the ScheduledCalculationType of each CalculatesAttribute on the type. A type
        /// with two attributes gets a list of two, and a type with none gets an empty list; the
        /// "CalculationType" key is always present.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> GetCalculationMetadata(Type iDoCalculations)
        {
            var attributes = iDoCalculations.GetCustomAttributes<CalculatesAttribute>().Select(a => a.ScheduledCalculationType).ToList();
            return new Dictionary<string, object>
            {
                {"CalculationType", attributes}
            };
        }

        /// <summary>
        /// Requires a generic base class whose first type argument is the entity and whose second
        /// is the request model. For example, a base of Filter&lt;A, B&gt; gives Entity A and
        /// RequestModel B. A base with no generic arguments makes the indexing throw, and a missing
        /// ApiQueryFilterFieldAttribute makes the Field lookup throw.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> GetApiQueryFilterMetadata(Type apiQueryFilter)
        {
            if (apiQueryFilter.BaseType == null)
            {
                throw new InvalidOperationException();
            }

            var genericTypes = apiQueryFilter.BaseType.GetGenericArguments();
            return new Dictionary<string, object>
            {
                {"Field", apiQueryFilter.GetCustomAttribute<ApiQueryFilterFieldAttribute>().Field},
                {"Entity", genericTypes[0]},
                {"RequestModel", genericTypes[1]}
            };
        }

        /// <summary>
        /// GetCustomAttribute returns null when the attribute is absent, so a resolver without
        /// ProgressClaimDateResolverAttribute throws here.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> GetProgressClaimFrequencyMetadata(Type progressClaimDateResolver)
        {
            return new Dictionary<string, object>
            {
                {"Frequency", progressClaimDateResolver.GetCustomAttribute<ProgressClaimDateResolverAttribute>().Frequency}
            };
        }

        /// <summary>
        /// Same rule as the frequency metadata: each generator must carry
        /// AccrualPaymentDateGeneratorAttribute.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> GetAccrualTypeMetadata(Type accrualPaymentGenerator)
        {
            return new Dictionary<string, object>
            {
                {"AccrualType", accrualPaymentGenerator.GetCustomAttribute<AccrualPaymentDateGeneratorAttribute>().AccrualType}
            };
        }
    }
}
