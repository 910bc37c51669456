/*
 * Declares a quotation ribbon action that adds no behaviour of its own. All logic comes from
 * CreateActionBase. The class only supplies the ribbon placement attributes and forwards its two
 * providers to the base.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Each of these quotation actions carries this same owner view GUID.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.QuotationRibbonGroup, 0)]
    public class CreateAction
        : CreateActionBase
    {
        /// <summary>
        /// Passes both providers straight to the base constructor in the order received, and keeps
        /// no fields.
        /// </summary>
        public CreateAction(
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
