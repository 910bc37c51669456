/*
 * Ribbon action for the group-resource owner view, registered in the Quest_Def_By_Grp_Res_Options
 * group with index 0. It takes all behaviour from OpenFilterEditorActionTableViewBase in the
 * shared base actions. The constructor only forwards the event broker and the security and product
 * edition providers.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.GroupResource
{
    [RibbonOwnerViewId("3E73F27D-A9C0-4BA6-8559-5A2410031934")]
    [RibbonGroup(RibbonGroup.Quest_Def_By_Grp_Res_Options, 0)]
    public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
    {
        public OpenFilterEditorAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider,
            productEditionProvider)
        {
        }
    }
}
