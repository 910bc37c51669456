/*
 * Abstract base view model that stores a report model and raises a change notification only when a
 * different instance is assigned; subclasses pass the event broker and security provider through
 * to the base ViewModel.
 */
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels
{
    [UseView(typeof(ReportViewModel))]
    public abstract class ReportViewModel : ViewModel, IHaveAReportModel, IHaveAStatusBar
    {
        private IReport reportModel;

        protected ReportViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        { }

        public virtual IReport ReportModel
        {
            get { return reportModel; }
            set
            {
                // On an interface type this is a reference comparison, so reassigning the same
                // instance, or null when already null, raises no notification.
                if (reportModel == value)
                    return;

                reportModel = value;
                // Raised after the field is set, so handlers reading ReportModel see the new
                // value.
                NotifyOfPropertyChange(() => ReportModel);
            }
        }
    }
}
