/*
 * Registers undo for this view as a subclass of CostEstimateUndoActionBase, the counterpart of the
 * base used by RedoAction. All three dependencies go to the base untouched.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Universal index 2 is shared with PasteCellAction, which is nested under the paste split
	/// action. Redo follows at 3.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Universal, 2)]
	public class UndoAction : CostEstimateUndoActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public UndoAction(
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
