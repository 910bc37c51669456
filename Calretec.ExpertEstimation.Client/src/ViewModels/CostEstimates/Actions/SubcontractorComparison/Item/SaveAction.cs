/*
 * Registers the save command for this view. SaveActionBase carries the behaviour and receives the
 * three shared dependencies unchanged.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Universal index 4 sits between redo at 3 and the properties pane at 5. The combined
	/// save-and-close command is in the separate Open_Save group.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Universal, 4)]
	public class SaveAction : SaveActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public SaveAction(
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
