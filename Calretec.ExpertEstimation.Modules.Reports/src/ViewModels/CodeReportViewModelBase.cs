/*
 * Base for code-based reports that holds back loading while a code allocation calculation, or one
 * of its prerequisites, is scheduled. LoadData asks the project query service what is scheduled;
 * if code allocation is affected, it sets the refresh flag, invokes the calculation and returns no
 * data, otherwise the subclass supplies results through RefreshResults. Broker messages then drive
 * later updates: deferred calculations, new allocation results and changed code sets.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Calculations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels;

public abstract class CodeReportViewModelBase<TDto, TOptions>(
    IClientEventBroker clientEventBroker,
    IProjectCommandService projectCommandService,
    IProjectQueryService projectQueryService,
    string reportName,
    TOptions reportOptions,
    ISecurityProvider securityProvider,
    IReportQueryService reportQueryService,
    IUserSettingsProvider userSettingsProvider,
    IReportConfigurationCommandService reportConfigurationCommandService,
    IModalDialogProvider modalDialogProvider,
    IReportConfigurationsProvider reportConfigurationsProvider,
    ReportConfigurationDto reportConfigurationToUse)
    : ReportViewModel<TOptions, TDto>(clientEventBroker, reportName, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse),
        IHandle<CalculationDeferredClientMessage>,
        IHandle<CodeAllocationResultsUpdatedClientMessage>,
        IHandle<CodeSetUpdatedClientMessage>
    where TDto : ReportDto
    where TOptions : class, IReportOptionsViewModel
{
    private readonly IProjectCommandService _projectCommandService = projectCommandService;
    private readonly IProjectQueryService _projectQueryService = projectQueryService;

    /// <summary>
    /// Set to true only in LoadData, just before the calculation is invoked; this class never reads
    /// or clears it, so derived classes own that step.
    /// </summary>
    protected bool _refreshRequested;

    /// <summary>
    /// Sealed so every derived report goes through the scheduled-calculation check and supplies its
    /// data only via RefreshResults.
    /// </summary>
    protected sealed override TDto LoadData()
    {
        // if calculation is currently scheduled
        if (_projectQueryService.GetScheduledCalculationTypes(new()).ScheduledCalculationTypes.IsCalculationOrPrereqScheduled(ScheduledCalculationType.CodeAllocation))
        {
            // refresh results on calculation response
            _refreshRequested = true;

            // invoke calculation
            _projectCommandService.InvokeCalculation(new()
            {
                CalculationType = ScheduledCalculationType.CodeAllocation
            });

            // Yields no data while the calculation is pending instead of results that would be out
            // of date.
            return null;
        }

        // Reached only when neither code allocation nor any of its prerequisites is scheduled.
        return RefreshResults();
    }

    /// <summary>
    /// Refresh the results.
    /// </summary>
    /// <returns>The refreshed data.</returns>
    protected abstract TDto RefreshResults();

    #region Handlers

    /// <summary>
    /// Messages for other calculation types are ignored.
    /// </summary>
    public virtual void Handle(CalculationDeferredClientMessage message)
    {
        // if calculation is the relevant type
        if (message.CalculationType == ScheduledCalculationType.CodeAllocation)
            RemoveCalculationRequired();
    }

    /// <summary>
    /// Reacts to every results update, whatever produced it.
    /// </summary>
    public virtual void Handle(CodeAllocationResultsUpdatedClientMessage clientMessage) =>
        NotifyOfRefreshRequired();

    /// <summary>
    /// Abstract, so each report decides how a changed code set affects it.
    /// </summary>
    public abstract void Handle(CodeSetUpdatedClientMessage message);

    #endregion
}
