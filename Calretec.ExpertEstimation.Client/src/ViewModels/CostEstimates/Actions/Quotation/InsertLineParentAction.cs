/*
 * Ties InsertLineParentActionBase to the quotation owner view in the position ribbon group, with
 * no logic of its own. There is no BaseActions import, so that base type resolves through this
 * namespace, an enclosing one or one of the listed imports.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.QuotationPositionRibbonGroup, 0)]
    public class InsertLineParentAction
        : InsertLineParentActionBase
    {
        /// <summary>
        /// Forwards the security and edition providers to the base unchanged.
        /// </summary>
        public InsertLineParentAction(
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
