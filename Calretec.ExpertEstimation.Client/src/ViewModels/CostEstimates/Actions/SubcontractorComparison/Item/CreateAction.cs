namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Split button that hosts CreateTakeOffSetAction through its parent attribute, in the item
	/// navigation group beside it.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemNavigation, 0)]
	public class CreateAction : CreateActionBase
	{
		public CreateAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
			: base(securityProvider, productEditionProvider)
		{
		}
	}
}
