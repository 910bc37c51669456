/*
 * Runs the subcontractor comparisons report. Data comes from the report query service and is
 * passed to the options view model, so its list of selectable comparisons follows the current
 * data. The model factory then turns those options and the data into the printable report. The
 * view model also handles five comparison messages: results calculated, comparisons added,
 * comparisons deleted, selected subcontractor changed and field changed. It answers each one by
 * flagging that a refresh is needed.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using DevExpress.XtraReports;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons
{
    /// <summary>
    /// The fixed id names this view, and the second attribute links it to the display options model
    /// type that the options view model also uses.
    /// </summary>
    [ViewId("1975E806-D38C-41BD-8D67-AA43EE3559F6")]
    [ReportDisplayOptionsModel(typeof(SubcontractorComparisonsDisplayOptionsModel))]
    public class SubcontractorComparisonsReportViewModel : ReportViewModel<SubcontractorComparisonsReportOptionsViewModel, SubcontractorComparisonsReportDto>, ISupportFormatting, IHandle<SubcontractorComparisonResultsCalculatedClientMessage>, IHandle<SubcontractorComparisonsAddedClientMessage>, IHandle<SubcontractorComparisonsDeletedClientMessage>, IHandle<SubcontractorComparisonsSelectedSubcontractorChangedClientMessage>, IHandle<SubcontractorComparisonFieldChangedClientMessage>
    {
        private readonly ISubcontractorComparisonsReportModelFactory _subcontractorComparisonsReportModelFactory;

        /// <summary>
        /// The optional configuration at the end goes to the base unchanged, and the report title
        /// comes from the module resources.
        /// </summary>
        public SubcontractorComparisonsReportViewModel(IClientEventBroker clientEventBroker, SubcontractorComparisonsReportOptionsViewModel reportOptions, 
            ISecurityProvider securityProvider, IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider, IReportConfigurationCommandService reportConfigurationCommandService, 
            IModalDialogProvider modalDialogProvider, IReportConfigurationsProvider reportConfigurationsProvider, ISubcontractorComparisonsReportModelFactory subcontractorComparisonsReportModelFactory, FormattingViewModel.Factory formattingViewModelFactory, ReportConfigurationDto reportConfigurationToUse = null) 
            : base(clientEventBroker, Resources.NameSubcontractorComparisonsReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
        {
            _subcontractorComparisonsReportModelFactory = subcontractorComparisonsReportModelFactory;
            FormattingViewModel = formattingViewModelFactory();
        }


        public FormattingViewModel FormattingViewModel { get; }



        /// <summary>
        /// Asks for the whole report with an empty request, then gives the result to the options so
        /// their selectable comparisons match the data, and only then returns the DTO.
        /// </summary>
        protected override SubcontractorComparisonsReportDto LoadData()
        {
            var result = ReportQueryService.GetSubcontractorComparisonsReport(new GetSubcontractorComparisonsReportRequest());
            var reportData = result.ReportDto;

            // This has to run on every load, because SetData is where the selection list is
            // rebuilt from this data.
            ReportOptions.SetData(reportData);

            return reportData;
        }


        /// <summary>
        /// Loads the data through LoadData, which also refreshes the options, then lets the factory
        /// combine those options with that data into the model the report is built from.
        /// </summary>
        protected override IReport CreateReport(SubcontractorComparisonsReportDto reportDto)
        {
            var reportData = LoadData();
            var model = _subcontractorComparisonsReportModelFactory.Create(ReportOptions, reportData);
            return new SubcontractorComparisonsReport(model);
        }

        /// <summary>
        /// Like the other handlers below, this only flags that a refresh is needed and does not
        /// reload any data here.
        /// </summary>
        public void Handle(SubcontractorComparisonResultsCalculatedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonsAddedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonsDeletedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonsSelectedSubcontractorChangedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonFieldChangedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }
    }
}
