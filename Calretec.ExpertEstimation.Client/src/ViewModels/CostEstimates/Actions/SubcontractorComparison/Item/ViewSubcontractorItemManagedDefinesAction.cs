/*
 * Opens the managed defines view for the current subcontractor item. Unlike its siblings, it
 * overrides OnExecute. It first publishes a request built from the action's lock scope and then
 * reads the subcontractor, item and comparison ids back from that request. It then publishes a
 * view request for SubcontractorItemManagedDefinesViewModel that carries those ids as named
 * parameters. The two publishes must stay in this order, because the second one reads values from
 * the first request object.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
	using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
	using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.SubcontractorDetails;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Index 8 places it between the assigned cost estimate at 4 and resource search at 15 in
	/// Import_Export.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Import_Export, 8)]
	public class ViewSubcontractorItemManagedDefinesAction : ViewManagedDefinesActionBase
	{
		#region Construction & Destruction
		public ViewSubcontractorItemManagedDefinesAction(
			IClientEventBroker clientEventBroker,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(
				 clientEventBroker,
				 securityProvider,
				 productEditionProvider)
		{
		}
		#endregion

		#region Public methods
		public override void OnExecute()
		{
			// LockScope is inherited from the base class. The request object carries the ids, so
			// after publishing they hold whatever was set on the request while it was handled.
			var clientRequest = new GetSubcontractorIdsClientRequest(LockScope);
			ClientEventBroker.PublishClientRequest(clientRequest, true);

			// The parameter names are plain string keys, so the compiler does not check them
			// against what the view model expects.
			ClientEventBroker.PublishClientRequest(
				new ViewClientRequest(
				   typeof(SubcontractorItemManagedDefinesViewModel),
				   new ViewRequestParameter("subcontractorId", clientRequest.SubcontractorId),
				   new ViewRequestParameter("subcontractorItemId", clientRequest.SubcontractorItemId),
				   new ViewRequestParameter("subcontractorComparisonId", clientRequest.SubcontractorComparisonId)),
				true);
		}
		#endregion
	}
}
