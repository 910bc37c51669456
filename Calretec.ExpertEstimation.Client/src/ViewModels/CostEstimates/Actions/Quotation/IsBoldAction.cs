/*
 * Declares the bold toggle for cost estimate lines as a subclass of IsBoldActionBase. It forwards
 * an event broker, a bold operation factory and the security and edition providers.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.SetLineBoldOperation;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Within COST_ESTIMATE_FORMAT the four style toggles declared here use indices 0, 1, 2 and 4,
    /// and this one takes 0.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_FORMAT, 0)]
    public class IsBoldAction : IsBoldActionBase
    {
        /// <summary>
        /// Factory is the nested type of SetLineBoldOperation. The four style actions rely on their
        /// differing using static imports to receive different factory types.
        /// </summary>
        public IsBoldAction(IClientEventBroker clientEventBroker, Factory operationFactory, ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
