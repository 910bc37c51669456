/*
 * Gives the cost-estimate resource view a Finished command on F10, and all of its behaviour comes
 * from the legacy parent-state base. Running it commits grid edits and then does one of two
 * things: if the parent is not yet Finished, it saves the estimate with that state and asks for
 * the scope to close; otherwise it only closes the lock scope.
 */
using System.Windows.Input;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
  [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
  [Shortcut(ModifierKeys.None, Key.F10, true)]
  public class LegacyFinishParentResourceAction : LegacyParentResourceStateActionBase
  {
    public LegacyFinishParentResourceAction(IClientEventBroker clientEventBroker,
                                            IResourceCommandService resourceCommandService,
                                            ISecurityProvider securityProvider,
                                            IProductEditionProvider productEditionProvider)
      : base(clientEventBroker, resourceCommandService, securityProvider, productEditionProvider)
    { }

    /// <summary>
    /// This is the target state that the base's CanExecuteFailedReasons and OnExecute compare with
    /// CurrentParentState.
    /// </summary>
    protected override ResourceState StateToChangeTo => ResourceState.Finished;
  }
}
