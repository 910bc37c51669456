/*
 * Builds the Risk and Opportunities report on the shared ReportViewModel base. LoadData fetches
 * the report DTO from the report query service and passes it to the options view model.
 * CreateReport turns a DTO into a RiskAndOpportunitiesReport through a model factory made from the
 * DTO and the report name. ReportOptions is the state the two steps share: SetData fills it and
 * Create reads it. An update message only flags that a refresh is needed, and the formatting view
 * model is exposed but read by neither step.
 */
using Autofac;
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.RiskAndOpportunities;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.RiskAndOpportunities;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities
{
    [Report(ReportGroup.All, ReportArea.Project, "Risk and Opportunities", "Prints the details of the Risk and Opportunities within the project.", 70, "RO")]
    [ViewId("18F62860-7667-480B-8535-B7BB3FAF93B1")]
    [ReportDisplayOptionsModel(typeof(RiskAndOpportunitiesDisplayOptionsModel))]
    public class RiskAndOpportunitiesReportViewModel : ReportViewModel<RiskAndOpportunitiesReportOptionsViewModel, RiskAndOpportunitiesReportDto>, IHandle<RiskAndOpportunitiesUpdatedClientMessage>
    {
        /// <summary>
        /// Everything except the model factory and the formatting factory goes straight to the
        /// base. The report name given to the base is the same resource used later when building
        /// the model.
        /// </summary>
        public RiskAndOpportunitiesReportViewModel(
            IClientEventBroker clientEventBroker,
            RiskAndOpportunitiesReportOptionsViewModel reportOptions, 
            Func<RiskAndOpportunitiesReportDto, string, IRiskAndOpportunitiesReportModelFactory> reportModelFactory,
            IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            ISecurityProvider securityProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(
                  clientEventBroker: clientEventBroker, 
                  reportName: Resources.NameRiskAndOpportunitiesReport, 
                  reportOptions: reportOptions,
                  securityProvider: securityProvider,
                  reportQueryService: reportQueryService,
                  userSettingsProvider: userSettingsProvider,
                  reportConfigurationCommandService: reportConfigurationCommandService,
                  modalDialogProvider: modalDialogProvider,
                  reportConfigurationsProvider: reportConfigurationsProvider,
                  reportConfigurationToUse: reportConfigurationToUse)
        {
            _reportModelFactory = reportModelFactory;
            // Built once through the factory delegate; the property has no setter, so the instance
            // stays fixed for the view model's lifetime.
            FormattingViewModel = formattingViewModelFactory();
        }

        protected override RiskAndOpportunitiesReportDto LoadData()
        {
            // The request is sent with no settings, so, unlike the spread reports, formatting
            // choices do not shape the data fetched here.
            var reportDto = ReportQueryService.GetRiskAndOpportunitiesReport(new GetRiskAndOpportunitiesReportRequest()).ReportDto;
            // CreateReport hands ReportOptions to the model factory, so the options view model is
            // given the freshly loaded DTO before it is returned.
            ReportOptions.SetData(reportDto);

            return reportDto;
        }

        protected override IReport CreateReport(RiskAndOpportunitiesReportDto reportDto)
        {
            // A new model factory is made on each call from the DTO and the report name, and
            // Create then builds the model from the current report options.
            var reportModel = _reportModelFactory(reportDto, Resources.NameRiskAndOpportunitiesReport).Create(ReportOptions);
            return new RiskAndOpportunitiesReport(reportModel);
        }

        /// <summary>
        /// Every update message flags a refresh, with no check of its contents.
        /// </summary>
        public void Handle(RiskAndOpportunitiesUpdatedClientMessage message) => NotifyOfRefreshRequired();

        private readonly object _lockObject = new object();

        private readonly Func<RiskAndOpportunitiesReportDto, string, IRiskAndOpportunitiesReportModelFactory> _reportModelFactory;

        public FormattingViewModel FormattingViewModel { get; }
    }
}
