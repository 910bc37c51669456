/*
 * Registers the estimation calculation services with an Autofac container builder, for use as a
 * module. Load first runs the inherited registrations, then a series of private helpers, each
 * adding one group: general calculators, formula executors, line result objects, spread
 * calculators, code allocation calculators and quotation comparison calculators, followed by three
 * individual services. Each group is registered either from an explicit type list or by scanning
 * an assembly for every concrete type that implements a given interface. The lifetimes differ
 * between groups: one instance per lifetime scope, a new instance per resolve, or one instance for
 * the whole container. Defining CODE_ANALYSIS keeps the SuppressMessage attribute below in the
 * build, because that attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS

using Autofac;
using Autofac.Core;
using Autofac.Features.Scanning;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.InvalidItems;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Misallocation;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationMarginProcessor;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypePortionsForNomination;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.UnitQuantitiesCombiner;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostFlow;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.HeadingValue;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationTotalValueCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolSpreadValueAssignmentStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SummationFormula;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Totals;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax.Strategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpecificMargin;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations.AllocatesUsageStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.TotalAllocatedResourceUsage;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemSetCalculatorStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentLag;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentProcessing;
using System.Diagnostics.CodeAnalysis;

namespace Calretec.ExpertEstimation.Server.Modules
{
    /// <summary>
    /// An Autofac module: Autofac calls Load once, with the builder, when the module is registered.
    /// </summary>
    public class CalculationsModule:CalculationsCommonModule
    {
    	/// <summary>
    	/// Suppresses the class coupling rule that this many referenced calculator types would
    	/// otherwise trigger.
    	/// </summary>
    	[SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
        protected override void Load(ContainerBuilder builder)
        {
            // The inherited registrations run first, so when a service is registered both there
            // and here, a single resolve returns the later registration made here, by Autofac's
            // default.
            base.Load( builder );
            // The helpers only add registrations and never resolve anything. Their order therefore
            // matters only where two of them register the same service, in which case the later
            // one becomes the default.
            LoadCalculators( builder );
            LoadFormulaExecutors( builder );
            LoadResults( builder );
            LoadSpreadCalculators( builder );
            LoadCodeCalculators( builder );
            LoadQuotationComparisonCalculators( builder );
            // This is a single instance for the whole container. Any dependency it takes is
            // resolved once and held for the container's lifetime, and any state it keeps is
            // shared by every scope and thread.
            builder.RegisterType<ProrataApplier>().AsImplementedInterfaces().SingleInstance();
            // One instance per lifetime scope, so consumers within the same scope share it.
            builder.RegisterType<ResourceReferenceDetector>().AsImplementedInterfaces().InstancePerLifetimeScope();
            // The instance is built now, at registration time, and wraps the assembly this module
            // is compiled into. RegisterInstance exposes it only as its concrete type, so
            // consumers must depend on that class itself.
            builder.RegisterInstance( new FunctionContainingAssembly(typeof(CalculationsModule).Assembly) ).SingleInstance();
        }

        /// <summary>
        /// Both scans use the same filter but search different assemblies. A type implementing the
        /// marker interface in either assembly is therefore picked up without being listed by name.
        /// </summary>
        private void LoadQuotationComparisonCalculators( ContainerBuilder builder )
        {
            // AsImplementedInterfaces exposes each found type under every interface it implements,
            // the marker interface included. A consumer taking an enumerable of the marker
            // therefore receives one new instance of each found type.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                    .Where( t => !t.IsAbstract && !t.IsInterface && t.IsAssignableTo<IAmAQuotationComparisonCalculatorDependency>() )
                    .AsImplementedInterfaces().InstancePerDependency();

            // The same rule is applied to the assembly located through the core marker type. A
            // type meeting the filter is registered once for each assembly it is found in.
            builder.RegisterAssemblyTypes( typeof( IAmCoreProject).Assembly )
                    .Where( t => !t.IsAbstract && !t.IsInterface && t.IsAssignableTo<IAmAQuotationComparisonCalculatorDependency>() )
                    .AsImplementedInterfaces().InstancePerDependency();
        }

        /// <summary>
        /// Registers cost element processors and the dependencies of the code allocation
        /// calculators, all found by scanning the domain assembly.
        /// </summary>
        private void LoadCodeCalculators( ContainerBuilder builder )
        {
            // Reflection reports interfaces as abstract, so the IsAbstract check alone keeps
            // interfaces out of this scan. Properties are injected after construction, and
            // circular references are allowed, so processors that refer to each other must do so
            // through settable properties rather than constructor parameters. The per-scope
            // lifetime lets the same instance be handed round such a cycle.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<ICostElementProcessor>() )
                   .AsImplementedInterfaces().InstancePerLifetimeScope().PropertiesAutowired( PropertyWiringOptions.AllowCircularDependencies );

            // A new instance is created per resolve, so nothing held by one code allocation
            // dependency is shared between its consumers.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && !t.IsInterface && t.IsAssignableTo<IAmACodeAllocationCalculatorDependency>() )
                   .AsImplementedInterfaces().InstancePerDependency();
        }

        /// <summary>
        /// Spread calculation wiring: fixed helper and calculator types are listed first, then each
        /// strategy family is added by scanning the domain assembly.
        /// </summary>
        private void LoadSpreadCalculators( ContainerBuilder builder )
        {
            // Each listed type lives for one lifetime scope, so every consumer in that scope
            // shares one instance and any state it holds. Where two listed types implement the
            // same interface, a single resolve gets the later one, while an enumerable of that
            // interface gets both.
            builder.RegisterTypes(
                    typeof(MatrixSellRateCalculator),
                    typeof(SpreadTotalsCalculator),
                    typeof(UnallocatedPoolValueCalculator),
                    typeof(ResourceTypePortionsForNominationsCalculator),
                    typeof(NominationTotalValueCalculator),
                    typeof(UnitQuantitiesCombiner),
                    typeof(CarbonFactorQuantitiesCombiner),
                    typeof(SpreadNominationHelpers),
                    typeof(SpreadRoundingCalculator),
                    typeof(SpreadItemSelectionHelpers),
                    typeof(SpreadAllocationHelpers),
                    typeof(SpreadItemAllocationCalculator),
                    typeof(SpreadAllocationCalculator),
                    typeof(NonSpreadableResourceTypeDistributer),
                    typeof(TotalAllocatedResourceUsageCalculator),
                    typeof(InvalidItemSpreadResultGenerator),
                    typeof(SpreadUnitsCalculator),
                    typeof(SpreadCarbonFactorsCalculator),
                    typeof(SpreadNominationCalculator),
                    typeof(DirectTotalExcludedFromPoolSpreadPopulator),
                    typeof(SpreadPoolsCalculator),
                    typeof(SpreadAllocationQuantityDistributionFactorCalculator),
                    typeof(SpreadAllocationEqualDistributionFactorCalculator),
                    typeof(SpreadAllocationsResourceUsageDistributionCalculator),
                    typeof(SpreadPoolVarianceAdjuster),
                    typeof(SpreadCalculatorHeadingValueGenerator),
                    typeof(SpreadCalculatorSummationFormulaValueGenerator),
                    typeof(SpreadCalculatorTaxGenerator),
                    typeof(SpreadCalculatorProjectMessageCreator),
                    typeof(SpreadSpecificMarginCalculator),
                    typeof(SpreadCalculator),
                    typeof(AssignedMatrixItemSellRateCalculator),
                    typeof(UnassignedMatrixItemSellRateCalculator),                    
                    typeof(CvPercentageCalculator)
                )
                .AsImplementedInterfaces().InstancePerLifetimeScope();

            // Every concrete spread step in the domain assembly is registered without being named
            // here. A consumer taking an enumerable of ISpreadCalculatorStep receives a fresh
            // instance of each step. Adding a step class to the assembly is enough to include it.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                    .Where( t => !t.IsAbstract && t.IsAssignableTo<ISpreadCalculatorStep>() )
                    .AsImplementedInterfaces().InstancePerDependency();

            // Tax generator strategies are registered the same way, so a new strategy class is
            // found by the scan alone.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<ISpreadCalculatorTaxGeneratorStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            // Pool factor calculators: each resolve creates a new instance, unlike the per-scope
            // types listed above.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<IPoolFactorCalculator>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            // Spread pool generation strategies are found by interface, so a consumer choosing
            // between them sees every implementation in the domain assembly.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<ISpreadPoolGenerationStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<ISpreadAllocationItemAllocatedUsageStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            // Item calculation step strategies and the item calculators below are each registered
            // under every interface they implement, not only the one used in the filter.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<ISpreadItemsCalculationStepStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();
            
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<ISpreadItemCalculator>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            // Finaliser strategies are created new per resolve, so one finaliser's state never
            // reaches another consumer.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<IItemCalculationFinaliserStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            // Pool distribution, spread value assignment and value removal strategies are scanned
            // separately, one interface per scan. A class implementing two of these interfaces is
            // registered by each matching scan.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<IPoolDistributionStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<IPoolSpreadValueAssignmentStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<IPoolValueRemovalStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            // The nomination margin processors and the pool amount calculators below follow the
            // same scan rule.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<INominationMarginProcessor>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<INominationSpreadPoolAmountsCalculator>() )
                   .AsImplementedInterfaces().InstancePerDependency();

            // The last scan adds the distribution strategies for resource types that are not
            // spread.
            builder.RegisterAssemblyTypes( typeof( IAmDomainProject ).Assembly )
                   .Where( t => !t.IsAbstract && t.IsAssignableTo<INonSpreadableResourceTypeDistributionStrategy>() )
                   .AsImplementedInterfaces().InstancePerDependency();
        }

        /// <summary>
        /// General calculators for estimates, take offs, calculation sheets, calendars, margins and
        /// cash flow.
        /// </summary>
        private void LoadCalculators(ContainerBuilder builder)
        {
            // These types are shared within one lifetime scope, so calculators that call each
            // other in the same scope use the same instances.
            builder.RegisterTypes(
                typeof (CostEstimateCalculator),
                typeof (AdvancedDeferredIncomeCalculator),
                typeof (AdvancedDeferredIncomeItemCalculator),
                typeof (AdvancedDeferredIncomeItemValueCalculator),
                typeof (AdvancedDeferredIncomeItemPercentageOfContractCalculator),
                typeof( AdvancedDeferredCostCalculator ),
                typeof (CostEstimateLineCalculator),
                typeof (TakeOffCalculator),
                typeof (TakeOffLineCalculator),
                typeof (ResourceCalculationSheetCalculator),
                typeof (ResourceCalculationSheetLineCalculator),
                typeof (MetricCalculationSheetCalculator),
                typeof (MetricCalculationSheetLineCalculator),
                typeof (TemplateCalendarCalculator),
                typeof (TemplateCalendarLineCalculator),
                typeof (ProjectMarginCalculator),
                typeof (ProrataCalculator),
                typeof( ResourceCalculatedRateResultCalculator ),
                typeof(ResourceCalculationResultCalculator),
                typeof( ResourceCalculator ),
                typeof(CodeFlowCalculator),
                typeof(CostPaymentProcessingItemGenerator),
                typeof(CostPaymentLagItemGenerator),
                typeof(CostFlowCalculator))
                .AsImplementedInterfaces().InstancePerLifetimeScope();

            // RegisterType without As registers the type only under its own class, with the
            // default lifetime of a new instance per resolve. Consumers must request these two
            // cash flow scenario calculators by their concrete type.
            builder.RegisterType<ItemBasedCashFlowScenarioCalculator>();
            builder.RegisterType<CodeBasedCashFlowScenarioCalculator>();
        }

        private void LoadFormulaExecutors(ContainerBuilder builder)
        {
            // Each executor is exposed only under the single interface named, and a new executor
            // is created per resolve. No state therefore carries over from one line's formula
            // evaluation to another.
            builder.RegisterType<CostEstimateLineFormulaExecutor>()
                .As<ICostEstimateLineFormulaExecutor>().InstancePerDependency();

            builder.RegisterType<MatrixItemCostEstimateLineFormulaExecutor>()
                .As<IMatrixItemCostEstimateLineFormulaExecutor>().InstancePerDependency();

            builder.RegisterType<TakeOffLineFormulaExecutor>()
                .As<ITakeOffLineFormulaExecutor>().InstancePerDependency();

            builder.RegisterType<CostScheduleLineFormulaExecutor>()
                .As<ICostScheduleLineFormulaExecutor>().InstancePerDependency();

            builder.RegisterType<ResourceCalculationSheetLineFormulaExecutor>()
                .As<IResourceCalculationSheetLineFormulaExecutor>().InstancePerDependency();

            builder.RegisterType<MetricCalculationSheetLineFormulaExecutor>()
                .As<IMetricCalculationSheetLineFormulaExecutor>().InstancePerDependency();
        }

        /// <summary>
        /// Result objects are registered per dependency, so each resolve yields a separate object
        /// and two lines never receive the same result instance.
        /// </summary>
        private void LoadResults(ContainerBuilder builder)
        {
            builder.RegisterType<CostEstimateLineCalculationResult>()
                .As<ICostEstimateLineCalculationResult>().InstancePerDependency();

            builder.RegisterType<TakeOffLineCalculationResult>()
                .As<ITakeOffLineCalculationResult>().InstancePerDependency();

            builder.RegisterType<ResourceCalculationSheetLineCalculationResult>()
                .As<IResourceCalculationSheetLineCalculationResult>().InstancePerDependency();

            builder.RegisterType<MetricCalculationSheetLineCalculationResult>()
                .As<IMetricCalculationSheetLineCalculationResult>().InstancePerDependency();

            builder.RegisterType<TemplateCalendarLineCalculationResult>()
                .As<ITemplateCalendarLineCalculationResult>().InstancePerDependency();

            // The code flow result types are registered as themselves, so they are resolved by
            // their concrete class, one new object per resolve.
            builder.RegisterType<CodeFlowDailyResult>().AsSelf().InstancePerDependency();
            builder.RegisterType<CodeFlowScheduleItemResourceTypeDailyResult>().AsSelf().InstancePerDependency();

        }
    }
}
