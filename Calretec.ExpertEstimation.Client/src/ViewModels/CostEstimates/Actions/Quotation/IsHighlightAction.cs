/*
 * Declares the highlight toggle for cost estimate lines as a subclass of IsHighlightActionBase. It
 * forwards an event broker, a highlight operation factory and the security and edition providers.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.SetLineHighlightOperation;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Index 4 in COST_ESTIMATE_FORMAT makes this the highest index among the style toggles
    /// declared here; index 3 is not used by any of them.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_FORMAT, 4)]
    public class IsHighlightAction : IsHighlightActionBase
    {
        /// <summary>
        /// Factory resolves to SetLineHighlightOperation's nested type. Importing a different
        /// operation statically would change which factory this constructor asks for.
        /// </summary>
        public IsHighlightAction(IClientEventBroker clientEventBroker, Factory operationFactory, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) 
        : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }

    }
}
