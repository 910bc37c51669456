/*
 * Opens the assigned cost estimate from this view through ViewAssignedCostEstimateActionBase. In
 * addition to the common dependencies it forwards an IMatrixProvider, and the class is sealed,
 * unlike every other action shown here.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.Client.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Import_Export index 4 is the lowest of that group here, before managed defines at 8 and
	/// resource search at 15.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Import_Export, 4)]

	public sealed class ViewAssignedCostEstimateAction : ViewAssignedCostEstimateActionBase
	{
		#region Constructors
		/// <summary>
		/// This constructor has no inheritdoc comment, but like its siblings it only passes its
		/// four dependencies on in declaration order.
		/// </summary>
		public ViewAssignedCostEstimateAction(
			IClientEventBroker clientEventBroker,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider,
			IMatrixProvider matrixProvider)
			: base(
				 clientEventBroker,
				 securityProvider,
				 productEditionProvider,
				 matrixProvider)
		{
		}
		#endregion
	}
}
