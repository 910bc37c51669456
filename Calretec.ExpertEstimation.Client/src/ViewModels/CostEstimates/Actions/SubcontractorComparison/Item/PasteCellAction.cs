/*
 * Supplies the paste-into-cell command, nested under the same PasteParentSplitAction as
 * PasteAction and using the same clipboard context types. PasteCellActionBase holds the logic. The
 * constructor takes the clipboard context first, which matches this base's signature rather than
 * PasteAction's parameter order.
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
	/// Index 2 comes after PasteAction's 1 among the children of the split action. UndoAction also
	/// carries Universal index 2 but has no parent attribute.
	/// </summary>
	[RibbonGroup(RibbonGroup.Universal, 2)]
	[RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
	[RibbonItemParent(typeof(PasteParentSplitAction))]
	public class PasteCellAction : PasteCellActionBase
	{
		#region Constructors

		/// <inheritdoc /> [ctor]
		public PasteCellAction(
			  IClipboardContext<CostEstimateLineViewModel,
			CostEstimateDetailsClipboardModel> clipboardContext,
			IClientEventBroker clientEventBroker,
			IResourceProvider resourceProvider,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider,
			IClipboardManager clipboardManager)
			: base(
				  clipboardContext,
				  clientEventBroker,
				  resourceProvider,
				  securityProvider,
				  productEditionProvider,
				  clipboardManager)
		{
		}

		#endregion
	}
}
