using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Ribbon split button holding the paste actions of a cost estimate; like its children it is
    /// only available while the estimate is edited.
    /// </summary>
    public abstract class PasteParentSplitActionBase : ScopedActionBase, ISplitButtonAction
    {
        protected PasteParentSplitActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (!RibbonActionStateContext.MyScopeIsBeingEdited)
                {
                    yield return "Paste is only available while the cost estimate is being edited.";
                }
            }
        }
    }

    /// <summary>
    /// Ribbon split button holding the insert line actions of a cost estimate.
    /// </summary>
    public abstract class InsertLineParentActionBase : PasteParentSplitActionBase
    {
        protected InsertLineParentActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }

    /// <summary>
    /// Ribbon split button holding the actions that create items from the selected cost estimate
    /// lines (resources, take-off sets, ...).
    /// </summary>
    public abstract class CreateActionBase : ScopedActionBase, ISplitButtonAction
    {
        protected CreateActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
