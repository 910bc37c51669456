/*
 * Runs the to-do list report. It asks the report query service for the report data using a request
 * with no parameters set, hands the result to the options view model, and builds the printable
 * report from that data and the current options. The attributes register it as a project-area
 * report, together with its display-options model and view id. It implements no client-message
 * handlers.
 */
using System;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList
{
    [ReportDisplayOptionsModel(typeof(ToDoListReportDisplayOptionsModel))]
    [Report(ReportGroup.All, ReportArea.Project, "To Do List", "Prints the list of the To Do List items.", 80, "TDLR")]
    [ViewId("7B4B4990-3D8D-4A1F-B70B-CECD5B71482A")]
    public class ToDoListReportViewModel : ReportViewModel<ToDoListReportOptionsViewModel, ToDoListReportDto>
    {
        /// <summary>
        /// Maps the report name to a model factory. It is called on each CreateReport rather than
        /// once.
        /// </summary>
        private readonly Func<string, IToDoListReportModelFactory> _reportModelFactory;

        public ToDoListReportViewModel(IClientEventBroker clientEventBroker,
            Func<string, IToDoListReportModelFactory> reportModelFactory, ToDoListReportOptionsViewModel reportOptions,
            ISecurityProvider securityProvider, IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            IReportConfigurationCommandService reportConfigurationCommandService, IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider, ReportConfigurationDto reportConfigurationToUse = null)
            : base(clientEventBroker, Resources.NameToDoListReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService,
                modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
        {
            _reportModelFactory = reportModelFactory;
        }

        protected override ToDoListReportDto LoadData()
        {
            // The request is sent empty, so the options cannot narrow the data fetched. They act
            // through SetData and the model build.
            var dto = ReportQueryService.GetToDoListReportDto(new GetToDoListReportRequest()).ReportDto;
            ReportOptions.SetData(dto);
            return dto;
        }

        protected override IReport CreateReport(ToDoListReportDto reportDto)
        {
            var modelFactory = _reportModelFactory.Invoke(Resources.NameToDoListReport);
            // The options are read at build time, so the report reflects whatever options are
            // current when CreateReport runs.
            return new ToDoListReport(modelFactory.BuildModel(reportDto, ReportOptions));
        }
    }
}
