/*
 * Registers save-and-close for this view as an empty subclass of SaveAndCloseActionBase,
 * forwarding the event broker, security provider and edition provider.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// This is the only Open_Save entry in this namespace, at index 0, rather than sitting beside
	/// SaveAction in the Universal group.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Open_Save, 0)]
	public class SaveAndCloseAction : SaveAndCloseActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public SaveAndCloseAction(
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
