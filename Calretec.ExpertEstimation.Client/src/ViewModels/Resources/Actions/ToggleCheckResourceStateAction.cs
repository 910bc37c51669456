/*
 * Invisible resource action bound to F11 that toggles a resource to or from the Check state. It
 * passes the operation-builder factory and the security and edition providers through to
 * ToggleResourceStateActionBase, and it only overrides TargetState.
 */
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions
{
    [RibbonOwnerViewId("CA37C200-F999-450E-B0D3-C4C574F6589A")]
    [InvisibleAction]
    [Shortcut(ModifierKeys.None, Key.F11, true)]
    public class ToggleCheckResourceStateAction : ToggleResourceStateActionBase, IButtonAction
    {
        public ToggleCheckResourceStateAction(UpdateResourceOperationBuilder.Factory updateResourceOperationBuilderFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(updateResourceOperationBuilderFactory, securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// Group and base resources follow the same rule: any state other than Check becomes Check,
        /// and Check becomes Unfinished. For example, a Finished or Confirmed resource goes to
        /// Check, and toggling again sends it to Unfinished, not back to its earlier state.
        /// </summary>
        protected override ResourceState TargetState(ResourceItemViewModel model)
        {
            if (model.IsGroupResource)
            {
                if (model.State != ResourceState.Check)
                {
                    return ResourceState.Check;
                }
                else
                {
                    return ResourceState.Unfinished;
                }
            }
            else
            {
                if (model.State != ResourceState.Check)
                {
                    return ResourceState.Check;
                }
                else
                {
                    return ResourceState.Unfinished;
                }
            }
        }
    }
}
