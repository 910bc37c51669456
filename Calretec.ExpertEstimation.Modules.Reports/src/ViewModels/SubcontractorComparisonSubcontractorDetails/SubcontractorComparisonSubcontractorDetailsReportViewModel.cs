/*
 * Shows the subcontractor comparison details report and fetches its data with the current
 * formatting and parent-row choice. LoadData queries the report service and then hands the
 * returned DTO to the options view model. This fills the options' filter and selections before the
 * DTO is returned. CreateReport reads the options' grouping type to build either an item-grouped
 * or a subcontractor-grouped report, each from its own model factory. Every subscribed comparison
 * event only flags that a refresh is needed and does not reload directly.
 */
using Caliburn.Micro;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetailsItemGrouped;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails
{
    /// <summary>
    /// The display options type named here is the same one the options view model loads from the
    /// user preference store.
    /// </summary>
    [ViewId("037C69E8-95ED-48E3-9CE2-2AEC8AA2F27B")]
    [ReportDisplayOptionsModel(typeof(SubcontractorComparisonSubcontractorDetailsDisplayOptionsModel))]
    public class SubcontractorComparisonSubcontractorDetailsReportViewModel :
        ReportViewModel<SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel, SubcontractorComparisonSubcontractorDetailsReportDto>,
        ISupportFormatting,
        IHandle<SubcontractorComparisonResultsCalculatedClientMessage>,
        IHandle<SubcontractorComparisonsAddedClientMessage>,
        IHandle<SubcontractorComparisonsDeletedClientMessage>,
        IHandle<SubcontractorComparisonsSelectedSubcontractorChangedClientMessage>,
        IHandle<SubcontractorComparisonFieldChangedClientMessage>
    {
        /// <summary>
        /// Builds the model for the subcontractor-grouped report layout.
        /// </summary>
        private readonly ISubcontractorComparisonSubcontractorDetailsReportModelFactory _subcontractorComparisonSubcontractorDetailsReportModelFactory;
        /// <summary>
        /// Builds the model for the item-grouped report layout.
        /// </summary>
        private readonly ISubcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory _subcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory;

        public SubcontractorComparisonSubcontractorDetailsReportViewModel(
            IClientEventBroker clientEventBroker,
            SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel reportOptions,
            ISecurityProvider securityProvider,
            IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            ISubcontractorComparisonSubcontractorDetailsReportModelFactory subcontractorComparisonSubcontractorDetailsReportModelFactory,
            ISubcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory subcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory,
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(clientEventBroker, Resources.NameSubcontractorComparisonSubcontractorDetailsReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService,
                  modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
        {
            _subcontractorComparisonSubcontractorDetailsReportModelFactory = subcontractorComparisonSubcontractorDetailsReportModelFactory;
            _subcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory = subcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory;
            // The report gets its own factory call, separate from the formatting instance the
            // options filter received.
            FormattingViewModel = formattingViewModelFactory();
        }

        /// <summary>
        /// Its settings are sent with every data request, so formatting choices shape the DTO
        /// returned by the service.
        /// </summary>
        public FormattingViewModel FormattingViewModel { get; }

        protected override SubcontractorComparisonSubcontractorDetailsReportDto LoadData()
        {
            var request = new GetSubcontractorComparisonSubcontractorDetailsReportRequest
            {
                FormattingSettings = FormattingViewModel.ToFormattingDto(),
                ShowParentRows = ReportOptions.ReportOptionsModel.ShowParentAndHeadingItems
            };

            var dto = ReportQueryService.GetSubcontractorComparisonSubcontractorDetailsReport(request).ReportDto;


            // The options must take the DTO before it is returned, because CreateReport and both
            // model factories read ReportOptions for the grouping, filter items and selections.
            ReportOptions.SetData(dto);

            return dto;
        }

        protected override IReport CreateReport(SubcontractorComparisonSubcontractorDetailsReportDto reportDto)
        {
            // Only Item grouping chooses the item-grouped report; every other grouping value,
            // including Subcontractor, falls through to the subcontractor details report.
            return ReportOptions.ReportOptionsModel.GroupingType == Enums.SubcontractorComparisonSubcontractorDetailsDisplayGrouping.Item
                ? new SubcontractorComparisonSubcontractorDetailsItemGroupedReport(_subcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory.Create(ReportOptions, reportDto))
                : new SubcontractorComparisonSubcontractorDetailsReport(_subcontractorComparisonSubcontractorDetailsReportModelFactory.Create(ReportOptions, reportDto));
        }

        /// <summary>
        /// A recalculation changes the report's figures, so the report is marked as needing a
        /// refresh.
        /// </summary>
        public void Handle(SubcontractorComparisonResultsCalculatedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        /// <summary>
        /// New comparisons add subcontractors that the filter does not yet list.
        /// </summary>
        public void Handle(SubcontractorComparisonsAddedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        /// <summary>
        /// Deleted comparisons can leave the filter and report showing subcontractors that no
        /// longer exist.
        /// </summary>
        public void Handle(SubcontractorComparisonsDeletedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        /// <summary>
        /// The selected subcontractor feeds each filter row's "Selected Subcontractor" state, so
        /// that column needs reloading.
        /// </summary>
        public void Handle(SubcontractorComparisonsSelectedSubcontractorChangedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        /// <summary>
        /// Any edited comparison field may appear in the report, so it is marked for refresh rather
        /// than patched in place.
        /// </summary>
        public void Handle(SubcontractorComparisonFieldChangedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }
    }
}
