/*
 * Exposes grid search for this view's ribbon as a thin subclass of
 * OpenGridSearchActionTableViewBase. Nothing is overridden, so changes to search behaviour belong
 * in the base.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Index 2 is the last of the three Print_Export_Grid entries here. The owner view id is
	/// identical in every action of this namespace and groups them under one view.
	/// </summary>
	[RibbonGroup(RibbonGroup.Print_Export_Grid, 2)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public OpenGridSearchAction(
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
