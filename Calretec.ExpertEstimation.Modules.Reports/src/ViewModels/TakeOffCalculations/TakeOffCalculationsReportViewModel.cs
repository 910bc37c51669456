/*
 * Runs the take-off calculations report. It fetches the data from the report query service, feeds
 * the result to the options view model, and turns the dto into a printable report. The attributes
 * register it as a project-area report, together with its display-options model and view id. It
 * listens on the event broker for take-off set additions, changes, define updates, removals and
 * reinsertions, and answers each by flagging that a refresh is needed. LoadData and CreateReport
 * are overrides of the base report view model.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.TakeOff;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.TakeOffCalculations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.TakeOffCalculations;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations
{
    [ReportDisplayOptionsModel(typeof(TakeOffCalculationReportDisplayOptionsModel))]
    [Report(ReportGroup.All, ReportArea.Project, "Take Off Calculations", "Prints Take Off Calculations defined in the project.", 30, "TOC")]
    [ViewId("BDB4C4A5-05F6-4A82-A8B5-0F150DA56ED0")]
    public class TakeOffCalculationsReportViewModel : ReportViewModel<TakeOffCalculationsReportOptionsViewModel, TakeOffCalculationsReportDto>,
        IHandle<TakeOffSetChangedClientMessage>,
        IHandle<TakeOffSetDefinesUpdatedClientMessage>,
        IHandle<TakeOffSetAddedClientMessage>,
        IHandle<TakeOffSetsReinsertedClientMessage>,
        IHandle<TakeOffSetRemovedClientMessage>
    {
        /// <summary>
        /// Takes the report dto and the report name and yields a model factory. It is invoked
        /// afresh for each report that is built.
        /// </summary>
        private readonly Func<TakeOffCalculationsReportDto, string, ITakeOffCalculationsReportModelFactory> _reportModelFactory;

        public TakeOffCalculationsReportViewModel(
            IClientEventBroker clientEventBroker,
            IUserSettingsProvider userSettingsProvider,
            TakeOffCalculationsReportOptionsViewModel reportOptions,
            Func<TakeOffCalculationsReportDto, string, ITakeOffCalculationsReportModelFactory> reportModelFactory,
            ISecurityProvider securityProvider,
            IReportQueryService reportQueryService,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(clientEventBroker, Resources.NameTakeOffCalculationsReport, reportOptions, securityProvider,
                reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
        {
            _reportModelFactory = reportModelFactory;
            // Created once per view model. Its settings go into every data request, so formatting
            // choices persist across refreshes.
            FormattingViewModel = formattingViewModelFactory.Invoke();
        }
        public FormattingViewModel FormattingViewModel { get; }

        public void Handle(TakeOffSetAddedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(TakeOffSetChangedClientMessage message)
        {
            // Only changes to sets the filter knows about matter, unless the filter has no items
            // yet. For example, if the filter holds A and B, a change to C is ignored, while a
            // change to A, or any change while the filter is empty, requests a refresh.
            if (ReportOptions.ItemsFilter.Items.IsNullOrEmpty() || ReportOptions.ItemsFilter.Items.Any(i => i.Id==message.UpdatedTakeOffId))
                NotifyOfRefreshRequired();
        }

        public void Handle(TakeOffSetDefinesUpdatedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(TakeOffSetRemovedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(TakeOffSetsReinsertedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        protected override TakeOffCalculationsReportDto LoadData()
        {
            // Sends the selected ids, or an empty list when none were stored, together with the
            // current formatting.
            var dto = ReportQueryService.GetTakeOffCalculationReport(new GetTakeOffSetsReportRequest {
                TakeOffSetIds = ReportOptions.ReportOptionsModel.SelectedTakeOffSetIds?.ToList() ?? [],
                FormattingSettings = FormattingViewModel.ToFormattingDto()
            }).ReportDto;
            // Passing the dto back to the options rebuilds the selectable sets, so sets added or
            // removed since the last load appear in the filter.
            ReportOptions.SetData(dto);
            return dto;
        }
        protected override IReport CreateReport(TakeOffCalculationsReportDto reportDto)
        {
            // The model is built from both the dto and the current options, so option changes are
            // picked up when a new report is created.
            var model = _reportModelFactory.Invoke(reportDto, Resources.NameTakeOffCalculationsReport).Create(ReportOptions);
            var report = new TakeOffCalculationsReport(model);

            // Reports whose project has errors get a watermark carrying the project-errors
            // message.
            if (model.ReportInformation.HasProjectErrors)
            {
                report.Watermark.CopyFrom(ReportWatermark.Create(Resources.HasProjectMessage,24));
            }

            return report;
        }
    }
}
