/*
 * Supplies the options view model for the direct cost code allocations report by fixing the shared
 * code allocation options base to the direct cost option model,
 * DirectCostScheduleCodeAllocationsReportOptions, and the direct cost item model,
 * DirectCostScheduleItemDataModel. The class declares no members of its own, so all option
 * behaviour comes from the base class.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.DirectCostCodeAllocations;

/// <summary>
/// Options for the direct cost code allocations report, adding an item selection filter on top of
/// the shared code allocation options.
/// </summary>
public sealed class DirectCostCodeAllocationsReportOptionsViewModel
    : CostScheduleCodeAllocationsReportOptionsViewModelBase<
        DirectCostScheduleCodeAllocationsReportOptions,
        DirectCostScheduleItemDataModel
    >
{
    /// <summary>
    /// Every dependency is forwarded unchanged to the base constructor. Passing the
    /// IDirectCostScheduleProvider in the provider position is what makes this the direct cost
    /// variant.
    /// </summary>
    public DirectCostCodeAllocationsReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore,
        IDirectCostScheduleProvider directCostScheduleProvider,
        FormattingViewModel.Factory formattingViewModelFactory
    )
        : base(clientEventBroker, securityProvider, userPreferenceStore, directCostScheduleProvider, formattingViewModelFactory)
    {
    }
}
