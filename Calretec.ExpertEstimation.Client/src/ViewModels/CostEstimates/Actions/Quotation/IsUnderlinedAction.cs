/*
 * Declares the underline toggle for cost estimate lines as a subclass of IsUnderlinedActionBase.
 * It forwards an event broker, an underline operation factory and the security and edition
 * providers.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.SetLineUnderlineOperation;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Index 2 in COST_ESTIMATE_FORMAT sits after italics at 1 and before highlight at 4.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_FORMAT, 2)]
    public class IsUnderlinedAction : IsUnderlinedActionBase
    {
        /// <summary>
        /// Factory resolves to SetLineUnderlineOperation's nested type. The constructor signature
        /// matches the other style toggles apart from that type.
        /// </summary>
        public IsUnderlinedAction(IClientEventBroker clientEventBroker, 
            Factory operationFactory, ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider) : 
            base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
