/*
 * Defines the Report group's parent entry in the notes view; ViewProjectNotesReportAction is
 * nested under it through its RibbonItemParent attribute. It requires the same report privilege as
 * that child and otherwise takes its behaviour from ViewReportsParentActionBase.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;
namespace Calretec.ExpertEstimation.Client.ViewModels.Note.Actions;

[RibbonGroup(RibbonGroup.Report, 1)]
[Privilege(typeof(ViewProjectNotesReportPrivilege))]
[RibbonOwnerViewId("4EB026F7-54C3-48F2-B961-3354F4C123A9")]
public class ViewReportsParentAction : ViewReportsParentActionBase
{
    public ViewReportsParentAction(ISecurityProvider securityProvider, ClientInfrastructure.Providers.IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
    {
    }
}
