/*
 * Drives the "Item Resource Unit Analysis" report: it fetches the report DTO, hands it to the
 * options view model, builds the DevExpress report and adds warning banners for options that leave
 * nothing to show. LoadData queries the service with an empty request and calls the options'
 * SetData before returning, so the unit list matches the data just loaded. CreateReport gets a
 * model factory for the given DTO, builds the model from the current options and the
 * RefreshRequired flag, wraps it in an ItemResourceUnitAnalysisReport and then updates messages.
 * GetNewBannerMessages adds to the base class's list instead of replacing it.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemResourceUnitAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.ItemResourceUnitAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ItemResourceUnitAnalysis;

[ReportDisplayOptionsModel(typeof(ItemResourceUnitAnalysisReportDisplayOptionsModel))]
[Report(ReportGroup.All, ReportArea.CostSchedule, "Item Resource Unit Analysis", "Prints the resource quantities of the cost schedule items per unit.", 8, "IRUA")]
[ViewId("CB88838E-4B5B-4982-B967-2B968E851654")]
public class ItemResourceUnitAnalysisReportViewModel : ReportViewModel<ItemResourceUnitAnalysisReportOptionsViewModel,
    ItemResourceUnitAnalysisReportDto>
{
    /// <summary>
    /// Takes a report DTO and returns a model factory for that DTO, so CreateReport asks for a new
    /// factory each time it builds a report.
    /// </summary>
    private readonly Func<ItemResourceUnitAnalysisReportDto, IResourceUnitAnalysisReportModelFactory> _reportModelFactory;

    public ItemResourceUnitAnalysisReportViewModel(
        IClientEventBroker clientEventBroker,
        ItemResourceUnitAnalysisReportOptionsViewModel reportOptions,
        Func<ItemResourceUnitAnalysisReportDto, IResourceUnitAnalysisReportModelFactory> reportModelFactory,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        ISecurityProvider securityProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        ReportConfigurationDto? reportConfigurationToUse = null)
        : base(clientEventBroker,
               Resources.NameItemResourceUnitAnalysisReport,
               reportOptions,
               securityProvider,
               reportQueryService,
               userSettingsProvider,
               reportConfigurationCommandService,
               modalDialogProvider,
               reportConfigurationsProvider,
               reportConfigurationToUse)
    {
        _reportModelFactory = reportModelFactory;
    }

    protected override ItemResourceUnitAnalysisReportDto LoadData()
    {
        // The request carries no parameters; only the ReportDto part of the response is kept.
        ItemResourceUnitAnalysisReportDto report = ReportQueryService.GetItemResourceUnitAnalysisReport(
            new GetItemResourceUnitAnalysisReportRequest()).ReportDto;
        // SetData runs before the DTO is returned, so the units offered by the options always come
        // from the most recently loaded data.
        ReportOptions.SetData(report);
        return report;
    }

    protected override IReport CreateReport(ItemResourceUnitAnalysisReportDto reportDto)
    {
        // The options view model and RefreshRequired are passed to the model factory, which builds
        // the report model from them.
        var report = new ItemResourceUnitAnalysisReport(_reportModelFactory(reportDto)
            .Create(ReportOptions, RefreshRequired));
        // Messages are updated only after the report object exists.
        UpdateMessages();
        return report;
    }

    protected override List<StaticClientMessage> GetNewBannerMessages()
    {
        List<StaticClientMessage> messages = base.GetNewBannerMessages();

        // The warning appears only when both item kinds are switched off; if either flag is on, no
        // warning is added.
        if (ReportOptions.ReportOptionsModel.ShowDirectItems == false &&
            ReportOptions.ReportOptionsModel.ShowOverheadItems == false)
        {
            messages.Add(new StaticClientMessage(Resources.NoItemsSelectedMessage, AlertSeverity.Warning));
        }

        // Null, the empty entry that SetData puts first in the unit list, and whitespace all count
        // as no unit selected, and each adds this warning.
        if (string.IsNullOrWhiteSpace(ReportOptions.ReportOptionsModel.SelectedUnit))
        {
            messages.Add(new StaticClientMessage(Resources.NoUnitSelectedMessage, AlertSeverity.Warning));
        }

        return messages;
    }
}
