using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports.CodeAllocationReports
{
    /// <summary>
    /// Opens a code allocations report. The glyph and parent are shared by every code allocation
    /// report; the current project's information is kept for the concrete actions.
    /// </summary>
    [RibbonGlyph("Report")]
    [RibbonItemParent(typeof(ViewCostScheduleReportsParentAction))]
    public abstract class ViewCodeAllocationsReportActionBase<TReportViewModel> : ReportViewRequestActionBase<TReportViewModel>, IButtonWithDescriptionAction
    {
        protected ViewCodeAllocationsReportActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            CurrentProjectInformationProvider = currentProjectInformationProvider;
        }

        protected ICurrentProjectInformationProvider CurrentProjectInformationProvider { get; }
    }
}
