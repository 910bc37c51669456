/*
 * Declares the single-line insert action as a subclass of InsertLinesActionBase. It forwards an
 * insert operation factory plus security and edition providers.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.InsertCostEstimateLineOperation;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// This action and MultiInsertLinesAction both declare InsertLineParentAction as their parent.
    /// Their indices in COST_ESTIMATE_EDIT are 0 and 1.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_EDIT, 0)]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    public class InsertLinesAction : InsertLinesActionBase
    {
        /// <summary>
        /// Factory binds to the nested type of InsertCostEstimateLineOperation, the same type
        /// MultiInsertLinesAction receives.
        /// </summary>
        public InsertLinesAction(Factory insertOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(insertOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
