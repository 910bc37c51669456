/*
 * Registers redo for this view's ribbon through CostEstimateRedoActionBase, paired with
 * UndoAction, which uses CostEstimateUndoActionBase. Only the three common dependencies are
 * forwarded.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Index 3 follows UndoAction at 2, so redo sits directly after undo in the Universal group.
	/// </summary>
	[RibbonGroup(RibbonGroup.Universal, 3)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class RedoAction : CostEstimateRedoActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public RedoAction(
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
