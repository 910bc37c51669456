namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Split button that hosts InsertLinesAction and AddLineAction through their parent
	/// attributes, in the paste/insert group.
	/// </summary>
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonPasteInsert, 1)]
	public class InsertLineParentAction : InsertLineParentActionBase
	{
		public InsertLineParentAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
			: base(securityProvider, productEditionProvider)
		{
		}
	}
}
