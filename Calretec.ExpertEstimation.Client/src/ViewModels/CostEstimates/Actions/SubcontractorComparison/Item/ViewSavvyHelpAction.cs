/*
 * Adds the help entry to this view's ribbon as an empty subclass of ViewSavvyHelpActionBase,
 * passing through the event broker, security provider and edition provider.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// HelpMenu index 0. It is the only action in this namespace placed in that group.
	/// </summary>
	[RibbonGroup(RibbonGroup.HelpMenu, 0)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class ViewSavvyHelpAction : ViewSavvyHelpActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public ViewSavvyHelpAction(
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
