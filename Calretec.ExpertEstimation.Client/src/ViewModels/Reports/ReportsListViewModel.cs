using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Core;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Reports
{
    /// <summary>
    /// Lists the reports the reports module registers: its ribbon actions that open a report screen
    /// ([ForReportViewModel]), by sub-menu and place as on the Reports tab. Each choice of one runs that
    /// report's action on the shell's ribbon, so its privilege, edition and open-project checks apply
    /// as on the ribbon. Opened from the Reports tab's All group.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.ReportTab.All), "Reports", 0, "L", "List the reports of the project.")]
    public class ReportsListViewModel : ViewModel, IAmASingleInstance
    {
        private ReportTypeItem _selectedReportTypesList;

        public ReportsListViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ILifetimeScope lifetimeScope)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Reports";
            ReportTypesList = new BindableCollection<ReportTypeItem>(GetReports(lifetimeScope.ComponentRegistry));
        }

        public BindableCollection<ReportTypeItem> ReportTypesList { get; }

        public ReportTypeItem SelectedReportTypesList
        {
            get => _selectedReportTypesList;
            set
            {
                if (ReferenceEquals(_selectedReportTypesList, value)) return;
                _selectedReportTypesList = value;
                OpenReport();
                // The row is let go once its report has run (or been refused), so choosing it
                // again runs it again.
                _selectedReportTypesList = null;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Runs the chosen report's action when it may run now (privilege, edition, open project): the
        /// instance on the shell's ribbon (the shell has no lock scope), which holds the ribbon's state;
        /// else says why it can't.
        /// </summary>
        public void OpenReport()
        {
            if (SelectedReportTypesList == null)
            {
                return;
            }

            var request = new GetRibbonActionScopedClientRequest(Guid.Empty, SelectedReportTypesList.ActionType);
            ClientEventBroker.PublishClientRequest(request, false);
            if (!(request.RibbonAction?.ActionBase is DirectActionBase action))
            {
                return;
            }

            action.ReevaluateRibbonActionCanExecute(false);
            if (action.CanExecute)
            {
                action.Execute();
                return;
            }

            ClientEventBroker.PublishClientMessage(new DisplayAlertClientMessage(SelectedReportTypesList.Name, action.FormattedCanExecuteFailedReasons.Trim(), AlertSeverity.Warning));
        }

        public override void PopulateData()
        {
            IsReady = true;
        }

        /// <summary>
        /// The reports module's registered ribbon actions that open a report (the To Do List and Project
        /// Notes screens' own report buttons are left out), ordered by sub-menu caption, place and caption.
        /// </summary>
        public static IEnumerable<ReportTypeItem> GetReports(IComponentRegistry registry)
        {
            return registry.Registrations
                .Where(r => r.Services.OfType<TypedService>().Any(s => s.ServiceType == typeof(IRibbonAction)))
                .Select(r => r.Activator.LimitType)
                .Distinct()
                .Where(t => typeof(DirectActionBase).IsAssignableFrom(t) && t.GetCustomAttribute<ForReportViewModelAttribute>() != null && t.Assembly == typeof(ForReportViewModelAttribute).Assembly)
                .Select(t => new ReportTypeItem(
                    t.GetCustomAttribute<RibbonCaptionAttribute>()?.Caption ?? t.Name,
                    t.GetCustomAttribute<RibbonToolTipAttribute>()?.ToolTip,
                    t.GetCustomAttribute<RibbonItemParentAttribute>()?.ParentAction.GetCustomAttribute<RibbonCaptionAttribute>()?.Caption,
                    t.GetCustomAttribute<RibbonGroupAttribute>()?.Order ?? 0,
                    t,
                    t.GetCustomAttribute<ForReportViewModelAttribute>().ReportViewModel))
                .OrderBy(i => i.Section, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(i => i.Order)
                .ThenBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase)
                .ToArray();
        }
    }
}
