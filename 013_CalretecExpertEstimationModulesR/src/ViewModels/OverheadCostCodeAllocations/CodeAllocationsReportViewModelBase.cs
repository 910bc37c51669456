using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;

/// <summary>
/// Base of the code allocation reports (direct, overhead, resource): the code report base (data
/// read after any scheduled code allocation calculation, refresh on code set changes) with the
/// formatting the derived reports send to the server.
/// </summary>
public abstract class CodeAllocationsReportViewModelBase<TReportDto, TReportOptionsViewModel>
    : CodeReportViewModelBase<TReportDto, TReportOptionsViewModel>, ISupportFormatting
    where TReportDto : CodeAllocationsReportDtoBase
    where TReportOptionsViewModel : class, IReportOptionsViewModel
{
    protected CodeAllocationsReportViewModelBase(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        string reportName,
        TReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        ReportConfigurationDto reportConfigurationToUse)
        : base(clientEventBroker, projectCommandService, projectQueryService, reportName, reportOptions,
            securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService,
            modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
    }

    public FormattingViewModel FormattingViewModel { get; protected set; }
}
