/*
 * Adds autosave recovery to this view's ribbon. The constructor passes a factory for
 * RestoreCostEstimateAutosaveViewModel and a modal dialog provider, along with the event broker
 * and the security and edition providers, to RecoverAutosaveActionBase, where all recovery logic
 * lives.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.RestoreAutosave;
	using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Index 10 is the highest Universal index in this namespace and comes after the properties
	/// pane at 5.
	/// </summary>
	[RibbonGroup(RibbonGroup.Universal, 10)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class RecoverAutosaveAction : RecoverAutosaveActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public RecoverAutosaveAction(
			IClientEventBroker clientEventBroker,
			RestoreCostEstimateAutosaveViewModel.Factory vmFactory,
			IModalDialogProvider modalProvider,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(
				 clientEventBroker,
				 vmFactory,
				 modalProvider,
				 securityProvider,
				 productEditionProvider)
		{
		}

		#endregion
	}
}
