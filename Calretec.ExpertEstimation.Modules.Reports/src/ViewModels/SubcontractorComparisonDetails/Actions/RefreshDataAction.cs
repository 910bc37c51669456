/*
 * Puts the base RefreshDataAction on the ribbon of the view named by the owner view ID. It adds no
 * behaviour of its own and leaves all its work to the base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonDetails.Actions
{
	/// <summary>
	/// This action takes position 0 in the default group, and the save action for the same view ID
	/// takes position 1.
	/// </summary>
	[RibbonOwnerViewId("86D92B83-8DA5-46FD-A34A-5A6F8A45D284")]
	[RibbonGroup(RibbonGroup.Default, 0)]
	public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
	{
		/// <summary>
		/// The constructor passes all three services unchanged to the base constructor.
		/// </summary>
		public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
		{
		}
	}
}
