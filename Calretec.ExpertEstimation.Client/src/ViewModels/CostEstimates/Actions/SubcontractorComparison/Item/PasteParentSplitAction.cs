/*
 * Defines the split-button parent that PasteAction and PasteCellAction point to through their
 * RibbonItemParent attributes. It needs only security and edition providers and adds no behaviour
 * of its own.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Index 0 puts it first in the Universal group, before its children at 1 and 2.
	/// </summary>
	[RibbonGroup(RibbonGroup.Universal, 0)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class PasteParentSplitAction : PasteParentSplitActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public PasteParentSplitAction(
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(
				 securityProvider,
				 productEditionProvider)
		{
		}

		#endregion
	}
}
