/*
 * A project report screen that fetches the report data for one chosen user-defined column, feeds
 * that data back into its options object, and turns it into a printable report with a watermark
 * when the project has errors. ReportOptions, from the base class, is the state all members share:
 * LoadData reads the selected column from it and then overwrites it, CreateReport passes it to the
 * model factory, and the two value-change handlers check it to decide whether a refresh is needed.
 * The three event handlers only ask for a refresh; they never load data themselves.
 */
using System;
using Caliburn.Micro;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.UserColumns;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns
{
    /// <summary>
    /// Registers the screen in the report catalogue, gives it a fixed view identity and names the
    /// type used for its display options; these attributes carry no logic here.
    /// </summary>
    [Report(ReportGroup.All, ReportArea.Project, "User Defined Column Report", "Prints the results of the User Defined Column Analysis.", 20, "UDC")]
    [ViewId     ("8C3543A6-97E1-4429-AEE2-FD29D79B8481")]
    [ReportDisplayOptionsModel(typeof(UserDefinedColumnsReportDisplayOptionsModel))]
    public class UserDefinedColumnsReportViewModel
        : ReportViewModel<UserDefinedColumnsReportOptionsViewModel, UserDefinedColumnsReportDto>,
            IHandle<UserColumnsChangedClientMessage>,
            IHandle<DirectCostScheduleItemUserColumnValuesChangedClientMessage>,
            IHandle<OverheadCostScheduleItemUserColumnValuesChangedClientMessage>
    {
        /// <summary>
        /// Turns the DTO and the current options into the model that the printed report binds to.
        /// </summary>
        private readonly IUserDefinedColumnReportModelFactory _reportModelFactory;

        /// <summary>
        /// The options factory is invoked once in the base call, so each report view model gets its
        /// own options instance. reportConfigurationToUse defaults to null and is passed to the
        /// base unchanged.
        /// </summary>
        public UserDefinedColumnsReportViewModel(
            IClientEventBroker clientEventBroker,
            UserDefinedColumnsReportOptionsViewModel.Factory reportOptionsViewModelFactory,
            ISecurityProvider securityProvider,
            IReportQueryService reportQueryService,
            IUserDefinedColumnReportModelFactory reportModelFactory,
            IUserSettingsProvider userSettingsProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            ReportConfigurationDto reportConfigurationToUse = null
            )
            : base(clientEventBroker, Resources.NameUserDefinedColumnsReport,
                reportOptionsViewModelFactory(),
                securityProvider,
                reportQueryService,
                userSettingsProvider,
                reportConfigurationCommandService,
                modalDialogProvider,
                reportConfigurationsProvider,
                reportConfigurationToUse
                )
        {
            _reportModelFactory = reportModelFactory;
        }

        protected override UserDefinedColumnsReportDto LoadData()
        {
            // Guid.Empty means no column is chosen yet, so the request sends null rather than an
            // empty Id.
            var            selectedColumnId = ReportOptions.GetSelectedUserDefinedColumnId();
            // For example, an options object with no column picked returns Guid.Empty, so
            // hasColumnId is false and UserDefinedColumnId is sent as null.
            var            hasColumnId      = selectedColumnId != Guid.Empty;
            var            request          = new GetUserDefinedColumnsReportRequest
            {
                UserDefinedColumnId = hasColumnId ? selectedColumnId : (Guid?)null
            };
            
            // Only the ReportDto part of the service response is kept.
            var dataModel = ReportQueryService
                .GetUserDefinedColumnsReport(request).ReportDto;
            // Options are refreshed from the same data the report uses, which may change the
            // selected column and the unit list.
            ReportOptions.SetData(dataModel);
            // The same DTO that refreshed the options is returned for use in the report.
            return dataModel;
        }

        protected override IReport CreateReport(UserDefinedColumnsReportDto reportDto)
        {
            // The options are passed alongside the DTO, so any display choices made in the options
            // at this point shape the model.
            var model = _reportModelFactory
                .BuildModel(reportDto, ReportOptions);

            // The report wraps the built model, and the watermark check below reads that model
            // rather than the DTO.
            var report = new UserDefinedColumnReport(model);

            // Projects with errors get a watermark at size 24 so the output is not mistaken for a
            // clean estimate.
            if (model.ReportInformation.HasProjectErrors)
                report.Watermark.CopyFrom(ReportWatermark.Create(Resources.HasProjectMessage, 24));

            // The watermark is already applied here when needed.
            return report;
        }
        

        public void Handle(UserColumnsChangedClientMessage message)
        {
            // Any change to the column definitions can rename or remove the selected column, so
            // this always refreshes.
            NotifyOfRefreshRequired();
        }

        public void Handle(DirectCostScheduleItemUserColumnValuesChangedClientMessage message)
        {
            // With no column selected, value changes cannot affect the report.
            if(ReportOptions?.SelectedUserDefinedColumn == null) return;
            // Read only after the null check above, so the Id access cannot fail on a missing
            // selection.
            var selectedUserColumnId = ReportOptions.SelectedUserDefinedColumn.Id;
            
            // Only edits to the column on show trigger a refresh; edits to other columns are
            // ignored.
            if (!message.UpdatedColumnIds.Contains(selectedUserColumnId)) return;
            
            // Reached only when the edited column is the one shown in the report.
            NotifyOfRefreshRequired();
        }

        public void Handle(OverheadCostScheduleItemUserColumnValuesChangedClientMessage message)
        {
            // Same rule as for direct cost items, applied to overhead cost items.
            if(ReportOptions?.SelectedUserDefinedColumn == null) return;
            // The null check above guards this Id access, as in the direct cost handler.
            var selectedUserColumnId = ReportOptions.SelectedUserDefinedColumn.Id;
            
            // If several columns were edited, one match with the selected Id is enough to trigger
            // a refresh.
            if (!message.UpdatedColumnIds.Contains(selectedUserColumnId)) return;

            // Overhead edits to the selected column cause the same refresh request as direct cost
            // edits.
            NotifyOfRefreshRequired();
        }
    }
}
