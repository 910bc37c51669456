/*
 * Registers the cost estimate properties pane command for this view's ribbon. All behaviour is
 * inherited, and the constructor only passes its security, edition and event broker dependencies
 * to the base in the order received.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Universal index 5 follows SaveAction at 4. The base here takes the security provider first,
	/// unlike most sibling actions in this namespace, which start with the event broker.
	/// </summary>
	[RibbonGroup(RibbonGroup.Universal, 5)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class OpenCostEstimatePropertiesPaneAction : OpenCostEstimatePropertiesPaneActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public OpenCostEstimatePropertiesPaneAction(
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider,
			IClientEventBroker clientEventBroker)
			: base(
				securityProvider,
				productEditionProvider,
				clientEventBroker)
		{
		}

		#endregion
	}
}
