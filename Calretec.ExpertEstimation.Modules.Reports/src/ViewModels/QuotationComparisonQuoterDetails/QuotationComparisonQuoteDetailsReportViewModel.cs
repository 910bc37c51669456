/*
 * View model for the quotation comparison quoter details report. LoadData turns the current option
 * choices into a query and sends it through the report query service. It then hands the result to
 * the options view model through SetData, which rebuilds the comparison and quoter lists.
 * CreateReport builds the report from a model made by a factory chosen by the report name.
 * Messages about comparisons being created, deleted or recalculated ask for a refresh, and a
 * deletion first removes the comparison from the picker.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonQuoterDetails;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonQuoterDetails;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails
{
    [ReportDisplayOptionsModel(typeof(QuotationComparisonQuoterDetailsReportOptionsModel))]
    [ViewId("F79BEED4-E3D2-4B27-92BB-AC1965207325")]
    public class QuotationComparisonQuoteDetailsReportViewModel :
        ReportViewModel<QuotationComparisonQuoteDetailsReportOptionsViewModel, QuotationComparisonsQuoteDetailsReportDto>,
        IHandle<QuotationComparisonQuoteResultsCalculatedClientMessage>,
        IHandle<QuotationComparisonDeletedClientMessage>,
        IHandle<QuotationComparisonCreatedClientMessage>
    {
        /// <summary>
        /// Invoked with this report's name in CreateReport to obtain the model factory.
        /// </summary>
        private readonly Func<string, IQuotationComparisonQuoteDetailsReportModelFactory> _reportModelFactory;

        public QuotationComparisonQuoteDetailsReportViewModel(IClientEventBroker clientEventBroker,
            QuotationComparisonQuoteDetailsReportOptionsViewModel reportOptions, 
            ISecurityProvider securityProvider,
            IReportQueryService reportQueryService, 
            Func<string, IQuotationComparisonQuoteDetailsReportModelFactory> reportModelFactory, 
            IUserSettingsProvider userSettingsProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(clientEventBroker, Resources.NameQuotationComparisonQuoteDetailsReport, reportOptions,
                  securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
        {
            _reportModelFactory = reportModelFactory;
        }

        protected override QuotationComparisonsQuoteDetailsReportDto LoadData()
        {
            // Until Quoters has been filled, the stored ids are sent; after that, the checked
            // quoters are sent. A Quoters list that is empty after a load also falls back to the
            // stored ids.
            var selectedQuotersIds = ReportOptions.Quoters.IsNullOrEmpty()
                ? ReportOptions.ReportOptionsModel.SelectedQuoterIds.ToList()
                : ReportOptions.Quoters.Where(q => q.IsSelected).Select(q => q.Id).ToList();

            // Before the comparison list is filled the stored id is used; after that the id is looked
            // up in Comparisons, so an id no longer listed becomes null and the
            // request asks for all comparisons.
            var selectedComparisonId = ReportOptions.Comparisons.IsNullOrEmpty()
                ? ReportOptions.ReportOptionsModel.SelectedQuotationComparisonId
                : ReportOptions.Comparisons.FirstOrDefault(item =>
                    item.Id == ReportOptions.ReportOptionsModel.SelectedQuotationComparisonId)?.Id;
            
            var request = new GetQuotationComparisonQuoteDetailsReportRequest
            {
                SelectedComparisonId = selectedComparisonId, 
                SelectedQuoterIds = selectedQuotersIds
            };

            var report = ReportQueryService.GetQuotationComparisonQuoteDetailsReport(request);

            // SetData receives the id that was actually requested, so a null id here selects the
            // all-comparisons entry, keeping the picker in step with the returned data.
            ReportOptions.SetData(report.ReportDto, selectedComparisonId);

            return report.ReportDto;
        }

        protected override IReport CreateReport(QuotationComparisonsQuoteDetailsReportDto reportDto)
        {
            // The model is built from both the DTO and the current options, so option changes that
            // need no new query can still shape the report.
            var model = _reportModelFactory.Invoke(Resources.NameQuotationComparisonQuoteDetailsReport)
                .BuildModel(reportDto, ReportOptions);
            return new QuotationComparisonQuoterDetailsReport(model);
        }

        /// <summary>
        /// Recalculated results only need a reload; the picker is left as it is.
        /// </summary>
        public void Handle(QuotationComparisonQuoteResultsCalculatedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }
        
        public void Handle(QuotationComparisonDeletedClientMessage message)
        {
            // Deleted comparisons leave the picker before the refresh. A deleted selected id is
            // then no longer found in Comparisons, so LoadData sends null and asks for all
            // comparisons.
            var comparisons = ReportOptions.Comparisons.Where(item => message.RemovedQuotationIds.Contains(item.Id))
                .ToArray();

            ReportOptions.Comparisons.RemoveRange(comparisons);
            NotifyOfRefreshRequired();
        }

        public void Handle(QuotationComparisonCreatedClientMessage message)
        {
            // The new comparison shows up in the picker after the refresh, once the reloaded DTO
            // lists quoters for it, because SetData rebuilds the list.
            NotifyOfRefreshRequired();
        }

    }
}
