/*
 * Shows item details for this view by reusing ShowItemDetailsActionBase from the ScheduleItem
 * actions namespace, as the using directive shows. No member is overridden.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem;
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Layout index 0 makes it the first Layout entry here, ahead of RestoreLayoutAction at 10. The
	/// constructor passes its three dependencies straight through.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Layout, 0)]
	public class ShowItemDetailsAction : ShowItemDetailsActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public ShowItemDetailsAction(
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
	}
}
