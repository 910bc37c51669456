/*
 * Options for the overhead cost code allocations report: this binds the shared cost schedule code
 * allocation options base to the overhead options model and to overhead schedule items, so the
 * item filter is built from the overhead cost schedule provider.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;

/// <summary>
/// Options for the overhead cost code allocations report, adding an item selection filter on top of
/// the shared code allocation options.
/// </summary>
public sealed class OverheadCostCodeAllocationsReportOptionsViewModel
    : CostScheduleCodeAllocationsReportOptionsViewModelBase<
        OverheadCostScheduleCodeAllocationsReportOptions,
        OverheadCostScheduleItemDataModel
    >
{
    /// <summary>
    /// The overhead provider becomes the base's cost schedule provider, so every report line id
    /// must be among its items when data is set, or the lookup throws.
    /// </summary>
    public OverheadCostCodeAllocationsReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore,
        IOverheadCostScheduleProvider overheadCostScheduleProvider,
        FormattingViewModel.Factory formattingViewModelFactory
    )
        : base(clientEventBroker, securityProvider, userPreferenceStore, overheadCostScheduleProvider, formattingViewModelFactory)
    {
    }
}
