/*
 * Undo button on the notes ribbon tab, gated by the undo privilege. All of its behaviour comes
 * from UndoActionBase, and the constructor only forwards the event broker and providers to it.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ItemNotes;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectNotes.Actions
{
	/// <summary>
	/// Uses the same owner view id as RemoveItemNoteAction, which ties both actions to one view.
	/// </summary>
	[RibbonOwnerViewId("45062F05-8DAB-4DF3-B05F-AAB5C53EF569")]
	[RibbonGroup(RibbonGroup.UndoGroup, RibbonTab.NotesTab)]
	[RibbonGlyph("Undo")]
	[RibbonToolTip("Undo the previous action.")]
	[RibbonCaption("Undo")]
	[Privilege(typeof(UndoPrivilege))]
	[RibbonKeyTip("Z")]
	public class UndoAction : UndoActionBase
	{
		public UndoAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider,
			productEditionProvider)
		{
		}
	}
}
