/*
 * Ribbon action for adding a question define, registered for the group-resource owner view in the
 * Quest_Def_By_Grp_Res_Operations group with index 0. Its constructor only forwards the event
 * broker, the question define view model factory and the security and product edition providers to
 * AddQuestionDefineActionBase, which supplies all behaviour.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions.GroupResource
{
    [RibbonOwnerViewId("3E73F27D-A9C0-4BA6-8559-5A2410031934")]
    [RibbonGroup(RibbonGroup.Quest_Def_By_Grp_Res_Operations, 0)]
    public class AddQuestionDefineAction : AddQuestionDefineActionBase
    {
        public AddQuestionDefineAction(IClientEventBroker clientEventBroker,
            QuestionDefineViewModel.Factory questionDefineFactory, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, questionDefineFactory,
            securityProvider, productEditionProvider)
        {
        }
    }
}
