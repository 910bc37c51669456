/*
 * Produces the currency summary report and keeps it current. LoadData fetches the summary with an
 * empty request and passes the dto to the options view model. CreateReport builds a report model
 * from the dto, the report name and the options, then wraps it in a printable report that gets a
 * watermark when the model reports project errors. Project update and resource result messages are
 * handled by flagging that a refresh is required, so the report can be reloaded after the project
 * changes.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary;

/// <summary>
/// The attributes bind this view model to its display options model type and supply its report
/// metadata and a fixed view id.
/// </summary>
[ReportDisplayOptionsModel(typeof(CurrencySummaryDisplayOptionsModel))]
[Report(ReportGroup.All, ReportArea.Project, "Currency Summary", "Prints the values of currencies included in the project.", 40, "CS")]
[ViewId("7D92B084-F621-48F8-8975-21BE444447FF")]
public class CurrencySummaryReportViewModel : ReportViewModel<CurrencySummaryReportOptionsViewModel,
    CurrencySummaryReportDto>, IHandle<ResourceResultsCalculatedClientMessage>,
    IHandle<ProjectUpdatedClientMessage>
{
    /// <summary>
    /// Unlike the delegate in the currency analysis view model, this one takes the dto together
    /// with the report name, so Create then needs only the options.
    /// </summary>
    private readonly Func<CurrencySummaryReportDto, string, ICurrencySummaryReportModelFactory> _reportModelFactory;

    /// <summary>
    ///     Initializes a new instance of the CurrencySummaryReportViewModel class.
    /// </summary>
    /// <param name="clientEventBroker"></param>
    /// <param name="reportQueryService"></param>
    /// <param name="reportModelFactory"></param>
    /// <param name="reportOptions"></param>
    /// <param name="securityProvider"></param>
    /// <param name="userSettingsProvider"></param>
    /// <param name="reportConfigurationCommandService"></param>
    /// <param name="modalDialogProvider"></param>
    /// <param name="reportConfigurationsProvider"></param>
    /// <param name="reportConfigurationToUse"></param>
    public CurrencySummaryReportViewModel(IClientEventBroker clientEventBroker,
        IReportQueryService reportQueryService,
        Func<CurrencySummaryReportDto, string, ICurrencySummaryReportModelFactory> reportModelFactory,
        CurrencySummaryReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService, IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider, ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker, Resources.NameCurrencySummaryReport, reportOptions,
            securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService,
            modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
        // Only the delegate is stored; a new factory is obtained each time a report is created.
        _reportModelFactory = reportModelFactory;
    }

    /// <summary>
    ///     Loads the data for the report.
    /// </summary>
    /// <returns></returns>
    protected override CurrencySummaryReportDto LoadData()
    {
        // The request is sent with no properties set, so each load asks for the summary in the
        // same way.
        var dto = ReportQueryService.GetCurrencySummaryReport(new GetCurrencySummaryReportRequest()).ReportDto;
        // The options view model receives the dto before it is returned, so its state reflects
        // this load.
        ReportOptions.SetData(dto);
        return dto;
    }

    /// <summary>
    ///     Creates the report.
    /// </summary>
    /// <param name="reportDto"></param>
    /// <returns></returns>
    protected override IReport CreateReport(CurrencySummaryReportDto reportDto)
    {
        // A fresh factory is obtained per call, bound to this dto and the localized report name,
        // and Create applies the current options.
        var model = _reportModelFactory(reportDto, Resources.NameCurrencySummaryReport).Create(ReportOptions);
        var report = new CurrencySummaryReport(model);

        // Project errors do not stop the report from being built; they only add a watermark, so
        // the printout is visibly flagged.
        if (model.ReportInformation.HasProjectErrors)
        {
            // CopyFrom copies the settings of a newly created watermark into the report's existing
            // watermark rather than replacing that object.
            report.Watermark.CopyFrom(ReportWatermark.Create(Resources.HasProjectMessage, 24));
        }

        return report;
    }

    /// <summary>Handles a message.</summary>
    /// <param name="message"></param>
    public void Handle(ProjectUpdatedClientMessage message)
    {
        // Handled without the background attribute, unlike the resource results handler below; it
        // only flags that the report is stale and loads no data itself.
        NotifyOfRefreshRequired();
    }

    /// <summary>Handles a message in a background thread.</summary>
    /// <param name="message"></param>
    [HandleInBackground]
    public void Handle(ResourceResultsCalculatedClientMessage message)
    {
        // Marked to be handled in the background; the effect is the same as the project update
        // handler, flagging that the report needs a refresh.
        NotifyOfRefreshRequired();
    }
}
