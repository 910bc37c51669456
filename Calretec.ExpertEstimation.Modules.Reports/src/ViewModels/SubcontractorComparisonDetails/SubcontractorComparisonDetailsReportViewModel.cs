/*
 * Serves the subcontractor comparison details report: LoadData queries the report service for the
 * dto and passes it to the options view model, and CreateReport turns the options and freshly
 * loaded data into the report through the model factory. ReportOptions is the state shared across
 * the class, holding the comparison selection that both report building and the message handlers
 * read. Client messages about comparisons mark the report as needing a refresh, and one handler
 * first checks whether the comparison concerned is selected.
 */
using System.Linq;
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
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonDetails
{
    /// <summary>
    /// The display options model named here is the same type that the options view model is generic
    /// over.
    /// </summary>
    [ViewId("86D92B83-8DA5-46FD-A34A-5A6F8A45D284")]
    [ReportDisplayOptionsModel(typeof(SubcontractorComparisonDetailsDisplayOptionsModel))]
    public sealed class SubcontractorComparisonDetailsReportViewModel
        : ReportViewModel<SubcontractorComparisonDetailsReportOptionsViewModel, SubcontractorComparisonDetailsReportDto>,
            ISupportFormatting,
            IHandle<SubcontractorComparisonResultsCalculatedClientMessage>,
            IHandle<SubcontractorComparisonsAddedClientMessage>,
            IHandle<SubcontractorComparisonsDeletedClientMessage>,
            IHandle<SubcontractorComparisonsSelectedSubcontractorChangedClientMessage>,
            IHandle<SubcontractorComparisonFieldChangedClientMessage>,
            IHandle<SubcontractorComparisonsSubcontractorAddedClientMessage>
    {
        /// <summary>
        /// Used only in CreateReport, where it combines the current options with the loaded dto
        /// into the model the report renders.
        /// </summary>
        private readonly ISubcontractorComparisonDetailsReportModelFactory _subcontractorComparisonDetailsReportModelFactory;

        /// <summary>
        /// reportConfigurationToUse is optional and goes to the base constructor unchanged; null is
        /// its default.
        /// </summary>
        public SubcontractorComparisonDetailsReportViewModel(
            IClientEventBroker clientEventBroker,
            SubcontractorComparisonDetailsReportOptionsViewModel reportOptions,
            ISecurityProvider securityProvider,
            IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            ISubcontractorComparisonDetailsReportModelFactory subcontractorComparisonDetailsReportModelFactory,
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(clientEventBroker, Resources.NameSubcontractorComparisonDetailsReport, reportOptions, securityProvider, reportQueryService,
                userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
        {
            // Created once per report view model and exposed through the get-only
            // FormattingViewModel property.
            FormattingViewModel = formattingViewModelFactory();
            _subcontractorComparisonDetailsReportModelFactory = subcontractorComparisonDetailsReportModelFactory;
        }

        public FormattingViewModel FormattingViewModel { get; }

        /// <summary>
        /// Every load pushes the dto into the options, which rebuilds the comparison list and
        /// resets IsDirty.
        /// </summary>
        protected override SubcontractorComparisonDetailsReportDto LoadData()
        {
            // No request properties are set here; which comparisons appear is decided by the
            // options that CreateReport passes to the model factory.
            var dto = ReportQueryService.GetSubcontractorComparisonDetailsReport(
                new GetSubcontractorComparisonDetailsReportRequest()).ReportDto;

            // Because SetData reads the previous selection before replacing the items, calling it
            // on every load keeps the user's checked comparisons.
            ReportOptions.SetData(dto);

            return dto;
        }

        /// <summary>
        /// The report is built from freshly loaded data, not from the reportDto argument. LoadData
        /// also runs ReportOptions.SetData, so the options match the data the report uses.
        /// </summary>
        protected override DevExpress.XtraReports.IReport CreateReport(SubcontractorComparisonDetailsReportDto reportDto)
        {
            // The reportDto parameter is not used; only this newly loaded dto reaches the model
            // factory.
            SubcontractorComparisonDetailsReportDto dtoOverrideFilter = LoadData();

            return new SubcontractorComparisonDetailsReport(
                _subcontractorComparisonDetailsReportModelFactory.Create(ReportOptions, dtoOverrideFilter));
        }

        /// <summary>
        /// Any change to comparison results asks for a refresh and leaves the reload itself to the
        /// base class.
        /// </summary>
        public void Handle(SubcontractorComparisonResultsCalculatedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonsAddedClientMessage message)
        {
            // Unconditional refresh: a new comparison changes the list that SetData rebuilds, and
            // when a selection already exists it arrives unselected.
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonsDeletedClientMessage message)
        {
            // Deleted comparisons vanish from the rebuilt list, since SetData builds items only
            // from the dto's comparisons.
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonsSelectedSubcontractorChangedClientMessage message)
        {
            // Each of these remaining handlers refreshes whatever the message's content, unlike
            // the subcontractor-added handler below.
            NotifyOfRefreshRequired();
        }

        public void Handle(SubcontractorComparisonFieldChangedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        /// <summary>
        /// A subcontractor added to a comparison forces a refresh only when that comparison is
        /// currently selected. Additions to comparisons the report leaves out are ignored.
        /// </summary>
        public void Handle(SubcontractorComparisonsSubcontractorAddedClientMessage message)
        {
            // Checks Items, not FilteredItems, keeping only checked ones. Example: if comparison A
            // is checked and B is not, a message carrying B's id causes no refresh, while one
            // carrying A's id does.
            if (ReportOptions.ItemsFilter.Items.Where(i => i.IsSelected).Any(sc => sc.Id == message.SubcontractorComparisonId))
            {
                NotifyOfRefreshRequired();
            }
        }
    }
}
