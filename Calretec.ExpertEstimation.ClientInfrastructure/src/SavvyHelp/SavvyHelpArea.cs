/*
 * Application areas a help item can belong to, such as cost schedules, resources, workflow,
 * estimates, defines, quotation comparisons, spread results, project views and cash flow options.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

public enum SavvyHelpArea
{
    DirectCostSchedule,
    OverheadCostSchedule,
    ResourceExplorer,
    Workflow,
    CostEstimate,
    GlobalDefines,
    Home,
    QuotationComparisons,
    QuotationComparisonQuotation,
    QuotationComparisonQuoteDetails,
    QuotationComparisonResources,
    SpreadResults,
    ToDoList,
    SpreadNominations,
    UserColumnAnalysis,
    ProjectProperties,
    ProjectSummary,
    CashFlowScenarioOptions,
    ManagedDefines
}
