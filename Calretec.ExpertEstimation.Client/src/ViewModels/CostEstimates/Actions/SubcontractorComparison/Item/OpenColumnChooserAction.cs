/*
 * Adds a column-chooser command to the ribbon of the subcontractor comparison item view by
 * subclassing OpenColumnChooserActionTableViewBase. The class adds no logic, so all behaviour
 * comes from that base.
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
	/// Index 1 sits between the filter editor's 0 and grid search's 2 in the Print_Export_Grid
	/// group. The constructor forwards its three dependencies unchanged.
	/// </summary>
	[RibbonGroup(RibbonGroup.Print_Export_Grid, 1)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public OpenColumnChooserAction(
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
