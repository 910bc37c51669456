/*
 * Declares the italics toggle for cost estimate lines as a subclass of IsItalicsActionBase. It
 * forwards an event broker, an italics operation factory and the security and edition providers.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.SetLineItalicsOperation;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Index 1 in COST_ESTIMATE_FORMAT sits between the bold toggle at 0 and the underline toggle
    /// at 2.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_FORMAT, 1)]
    public class IsItalicsAction : IsItalicsActionBase
    {
        /// <summary>
        /// Factory comes from the using static import of SetLineItalicsOperation. Arguments go to
        /// the base unchanged and in the same positions.
        /// </summary>
        public IsItalicsAction(IClientEventBroker clientEventBroker, Factory operationFactory, ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider) : 
            base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
