/*
 * Supplies the ribbon paste command for this view, nested under PasteParentSplitAction through
 * RibbonItemParentAttribute. The clipboard context is typed to CostEstimateLineViewModel and
 * CostEstimateDetailsClipboardModel, so pasted data is handled as cost estimate detail lines.
 * PasteActionBase does the work and receives all six dependencies in the order they are declared.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
	using Calretec.ExpertEstimation.Client.Features.CopyPaste;
	using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
	using Calretec.ExpertEstimation.Client.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
	using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
	using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
	using Calretec.ExpertEstimation.ClipboardModel;
	using Calretec.ExpertEstimation.Security;

	/// <summary>
	/// Universal index 1 follows the split parent at 0. The attribute is written here in its full
	/// RibbonItemParentAttribute form, which C# treats the same as the short RibbonItemParent form
	/// used by PasteCellAction.
	/// </summary>
	[RibbonGroup(RibbonGroup.Universal, 1)]
	[RibbonItemParentAttribute(typeof(PasteParentSplitAction))]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	public class PasteAction : PasteActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public PasteAction(
			IClientEventBroker clientEventBroker,
			IResourceProvider resourceProvider,
			IClipboardContext<CostEstimateLineViewModel,
			CostEstimateDetailsClipboardModel> clipboardContext,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider,
			IClipboardManager clipboardManager)
			: base(
				  clientEventBroker,
				  resourceProvider,
				  clipboardContext,
				  securityProvider,
				  productEditionProvider,
				  clipboardManager)
		{
		}

		#endregion
	}
}
