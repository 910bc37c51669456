/*
 * Exposes the grid filter editor on the subcontractor comparison item ribbon.
 * OpenFilterEditorActionTableViewBase supplies all behaviour, and the constructor simply hands on
 * the event broker, security provider and edition provider.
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
	/// Index 0 makes it the first of the three Print_Export_Grid actions in this namespace, ahead
	/// of the column chooser at 1 and grid search at 2.
	/// </summary>
	[RibbonGroup(RibbonGroup.Print_Export_Grid, 0)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
	{

		#region Constructors

		/// <inheritdoc /> [ctor]
		public OpenFilterEditorAction(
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
