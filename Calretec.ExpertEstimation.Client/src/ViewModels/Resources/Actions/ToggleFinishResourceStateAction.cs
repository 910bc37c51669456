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
    [Shortcut(ModifierKeys.None, Key.F10, true)]
    public class ToggleFinishResourceStateAction : ToggleResourceStateActionBase, IButtonAction
    {
        public ToggleFinishResourceStateAction(UpdateResourceOperationBuilder.Factory updateResourceOperationBuilderFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(updateResourceOperationBuilderFactory, securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// Group resources toggle between Finished and Unfinished; base resources between Confirmed
        /// and Unplugged, the state a new base resource gets. Any state other than the target goes
        /// to the target. For example, a Plugged base resource moves to Confirmed, not to Unplugged.
        /// </summary>
        protected override ResourceState TargetState(ResourceItemViewModel model)
        {
            if (model.IsGroupResource)
            {
                if (model.State != ResourceState.Finished)
                {
                    return ResourceState.Finished;
                }
                else
                {
                    return ResourceState.Unfinished;
                }
            }
            else
            {
                if (model.State != ResourceState.Confirmed)
                {
                    return ResourceState.Confirmed;
                }
                else
                {
                    return ResourceState.Unplugged;
                }
            }
        }
    }
}
