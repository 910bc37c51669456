/*
 * Restores the grid layout for this view through CostEstimateRestoreLayoutActionBase. The only
 * extra dependency is IGridLayoutManager, passed along with the event broker, security provider
 * and edition provider.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Layout index 10 places it after ShowItemDetailsAction, which holds index 0 in the same
	/// group.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Layout, 10)]
	public class RestoreLayoutAction : CostEstimateRestoreLayoutActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public RestoreLayoutAction(
			IClientEventBroker clientEventBroker,
			IGridLayoutManager gridLayoutManager,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(
				 clientEventBroker,
				 gridLayoutManager,
				 securityProvider,
				 productEditionProvider)
		{
		}
		#endregion
	}
}
