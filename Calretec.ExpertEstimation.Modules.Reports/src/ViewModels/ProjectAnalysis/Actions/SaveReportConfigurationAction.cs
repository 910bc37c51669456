/*
 * Reuses the shared save-report-configuration action unchanged and adds only ribbon placement
 * attributes, so it can be attached to the ribbon of one particular view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis.Actions
{
	/// <summary>
	/// The ribbon attributes are this subclass's only addition, placing the inherited action at
	/// position 1 of the Save group.
	/// </summary>
	[RibbonOwnerViewId("9A4CA281-9588-47F3-A0D2-BA5CFE9F569B")]
	[RibbonGroup(RibbonGroup.Save, 1)]
	public class SaveReportConfigurationAction
		: ViewModels.Actions.SaveReportConfigurationAction
	{
		/// <summary>
		/// Forwards all three services to the base constructor unchanged.
		/// </summary>
		public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(clientEventBroker, securityProvider, productEditionProvider)
		{
		}
	}
}
