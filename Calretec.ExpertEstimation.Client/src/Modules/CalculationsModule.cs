/*
 * Registers the client's calculation components with Autofac, on top of the common calculation
 * registrations, and gives each one a lifetime. The sheet and line calculators for cost estimates,
 * take-offs, template calendars, resource calculation sheets and metric calculation sheets are
 * shared singletons. Result view models, formula executors, client-side calculators and the
 * deferred income, deferred cost, margin, prorata and rate calculators are created anew on each
 * resolve. Result comparers are added last, through a private helper.
 */
using Autofac;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Calculations;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectSummary;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.SpreadAllocationsCalculator;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison;
using Calretec.ExpertEstimation.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets.Calculations;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars.Calculators;

namespace Calretec.ExpertEstimation.Client.Modules;

public class CalculationsModule : CalculationsCommonModule
{
    protected override void Load(ContainerBuilder builder)
    {
        // The common registrations go in first. In Autofac the last registration of a service
        // becomes its default, so any service registered again below overrides the base one.
        base.Load(builder);
        // A singleton is one object shared by every consumer for the container's lifetime, so
        // these calculators must not keep state for a particular sheet or line.
        // AsImplementedInterfaces exposes them only through their interfaces, not by their class.
        builder.RegisterType<CostEstimateCalculator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<TakeOffCalculator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<TemplateCalendarCalculator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<ResourceCalculationSheetCalculator>().AsImplementedInterfaces().SingleInstance();

        builder.RegisterType<MetricCalculationSheetCalculator>().AsImplementedInterfaces().SingleInstance();

        // Each resolve builds a new result view model, so no two lines share a result object. Only
        // the named interface is exposed.
        builder.RegisterType<CostEstimateLineCalculationResultViewModel>().As<ICostEstimateLineCalculationResult>()
            .InstancePerDependency();
        builder.RegisterType<TakeOffLineCalculationResultViewModel>().As<ITakeOffLineCalculationResult>().InstancePerDependency();
        builder.RegisterType<TemplateCalendarLineCalculationResultViewModel>().As<ITemplateCalendarLineCalculationResult>().InstancePerDependency();
        builder.RegisterType<ResourceCalculationSheetLineCalculationResultViewModel>().As<IResourceCalculationSheetLineCalculationResult>().InstancePerDependency();

        // Formula executors are also new per resolve, so a consumer never shares its executor
        // instance with another.
        builder.RegisterType<CostEstimateLineFormulaExecutor>().As<ICostEstimateLineFormulaExecutor>()
            .InstancePerDependency();
        builder.RegisterType<MatrixItemCostEstimateLineFormulaExecutor>().As<IMatrixItemCostEstimateLineFormulaExecutor>()
            .InstancePerDependency();
        builder.RegisterType<TakeOffLineFormulaExecutor>().As<ITakeOffLineFormulaExecutor>()
            .InstancePerDependency();
        builder.RegisterType<ResourceCalculationSheetLineFormulaExecutor>().As<IResourceCalculationSheetLineFormulaExecutor>()
            .InstancePerDependency();
        builder.RegisterType<MetricCalculationSheetLineFormulaExecutor>().As<IMetricCalculationSheetLineFormulaExecutor>()
            .InstancePerDependency();
        builder.RegisterType<CostScheduleLineFormulaExecutor>().As<ICostScheduleLineFormulaExecutor>()
            .InstancePerDependency();

        // AsSelf registers only the concrete class, so consumers must depend on
        // CostEstimateClientSideCalculator itself rather than on an interface. The take-off
        // client-side calculator below is registered the same way.
        builder.RegisterType<CostEstimateClientSideCalculator>().AsSelf().InstancePerDependency();

        // The quote-line and subcontractor comparison calculators can be resolved through every
        // interface they implement, and each resolve creates a new instance.
        builder.RegisterType<SharedQuoteLinesCalculator>().AsImplementedInterfaces().InstancePerDependency();
        builder.RegisterType<SubcontractorComparisonCalculator>().AsImplementedInterfaces().InstancePerDependency();

        builder.RegisterType<SpreadAllocationItemValueClientSideCalculator>().As<ISpreadAllocationItemValueClientSideCalculator>().InstancePerDependency();

        // Each deferred income component is registered under exactly one interface, so other
        // interfaces these classes may implement do not resolve to them.
        builder.RegisterType<AdvancedDeferredIncomeCalculator>().As<IAdvancedDeferredIncomeCalculator>().InstancePerDependency();
        builder.RegisterType<AdvancedDeferredIncomeItemCalculator>().As<IAdvancedDeferredIncomeItemCalculator>().InstancePerDependency();
        builder.RegisterType<AdvancedDeferredIncomeItemValueCalculator>().As<IAdvancedDeferredIncomeItemValueCalculator>().InstancePerDependency();
        builder.RegisterType<AdvancedDeferredIncomeItemPercentageOfContractCalculator>().As<IAdvancedDeferredIncomeItemPercentageOfContractCalculator>().InstancePerDependency();

        builder.RegisterType<AdvancedDeferredCostCalculator>().As<IAdvancedDeferredCostCalculator>().InstancePerDependency();

        // Line calculators are singletons like the sheet calculators, so one instance serves every
        // line of every sheet.
        builder.RegisterType<CostEstimateLineCalculator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<TakeOffClientSideCalculator>().AsSelf().InstancePerDependency();
        builder.RegisterType<ResourceCalculationSheetClientSideCalculator>().As<IResourceCalculationSheetClientSideCalculator>().InstancePerDependency();
        builder.RegisterType<TemplateCalendarClientSideCalculator>().As<ITemplateCalendarClientSideCalculator>().InstancePerDependency();
        // Not registered: MetricCalculationSheetClientSideCalculator and ProjectSummaryClientSideCalculator are declared nowhere and nothing asks for them.

        builder.RegisterType<TakeOffLineCalculator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<TemplateCalendarLineCalculator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<ResourceCalculationSheetLineCalculator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<MetricCalculationSheetLineCalculator>().AsImplementedInterfaces().SingleInstance();

        // The code intersection client-side calculator is left out of the build (its screen and calculation context are absent).

        builder.RegisterType<ProjectMarginCalculator>().AsImplementedInterfaces().InstancePerDependency();
        builder.RegisterType<ProrataCalculator>().AsImplementedInterfaces().InstancePerDependency();

        builder.RegisterType<ResourceCalculatedRateResultCalculator>().AsImplementedInterfaces().InstancePerDependency();

        // Comparer registrations are kept in their own method, which is called after all other
        // registrations here.
        RegisterResultComparerComponents(builder);
    }

    private void RegisterResultComparerComponents(ContainerBuilder builder)
    {
        // A single comparer instance is shared by all consumers of the interfaces it implements.
        builder.RegisterType<CostEstimateLineCalculationResultComparer>().AsImplementedInterfaces().SingleInstance();
    }
}
