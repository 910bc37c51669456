/*
 * Puts the base SaveReportConfigurationAction on the ribbon of the same view as the refresh
 * action. It adds no behaviour of its own and leaves all its work to the base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonDetails.Actions
{
	/// <summary>
	/// This action shares its view ID and group with the refresh action but takes position 1
	/// instead of 0.
	/// </summary>
	[RibbonOwnerViewId("86D92B83-8DA5-46FD-A34A-5A6F8A45D284")]
	[RibbonGroup(RibbonGroup.Default, 1)]
	public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
	{
		/// <summary>
		/// The services are forwarded as given to the base constructor.
		/// </summary>
		public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
		{
		}
	}
}
