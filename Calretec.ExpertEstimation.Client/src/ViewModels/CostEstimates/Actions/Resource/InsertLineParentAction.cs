/*
 * Adds the insert-parent-line command to the Window ribbon group of the resource view, with the
 * insertion logic inherited from InsertLineParentActionBase.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;
    using ClientInfrastructure.Providers;

    /// <summary>
    ///   This action provides logic for inserting a new parent resource after the selected resource
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.Window)]
    public class InsertLineParentAction : InsertLineParentActionBase
    {
        /// <summary>
        /// Takes only the security and product edition providers and forwards both unchanged;
        /// nothing else is stored here.
        /// </summary>
        public InsertLineParentAction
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
