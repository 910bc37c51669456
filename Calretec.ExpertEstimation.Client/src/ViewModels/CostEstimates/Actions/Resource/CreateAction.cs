/*
 * Registers a ribbon command in the resource-create group of the resource view, and all creation
 * behaviour comes from CreateActionBase.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;
    using ClientInfrastructure.Providers;

    /// <summary>
    ///   This action provides logic for creating a new parent resource
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.EstimateResourceCreate)]
    public class CreateAction : CreateActionBase
    {
        /// <summary>
        /// Only forwards the security and product edition providers to the base; the class adds no
        /// state and overrides nothing.
        /// </summary>
        public CreateAction
        (
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider
        )
            : base(
                  securityProvider,
                  productEditionProvider
                  )
        { }
    }
}
