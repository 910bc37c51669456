/*
 * Offers resource search from this view's ribbon. Besides the common dependencies, the constructor
 * forwards a modal dialog provider, a lock manager and a ResourceSearchViewModel factory to
 * ResourceSearchActionBase, so everything done with these dependencies happens in that base and
 * not here.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.Client.Features.Locking;
	using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
	using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Import_Export index 15 is the highest of that group here, coming after managed defines at 8
	/// and the assigned cost estimate at 4.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.Import_Export, 15)]
	public class ResourceSearchAction : ResourceSearchActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public ResourceSearchAction(
			IClientEventBroker clientEventBroker,
			IModalDialogProvider modalDialogProvider,
			ILockManager lockManager,
			ResourceSearchViewModel.Factory resourceSearchViewModelFactory,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(
				 clientEventBroker,
				 modalDialogProvider,
				 lockManager,
				 resourceSearchViewModelFactory,
				 securityProvider,
				 productEditionProvider)
		{
		}

		#endregion
	}
}
