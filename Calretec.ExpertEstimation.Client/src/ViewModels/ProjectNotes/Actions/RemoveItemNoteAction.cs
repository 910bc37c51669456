/*
 * Ribbon action, bound to Ctrl+Delete, that removes the currently selected project note as an
 * undoable operation. It listens for note-selection messages, stores the selected note id, and
 * signals that its availability may have changed. When it runs, it asks the injected factory for a
 * removal operation built from the lock scope and the stored id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Caliburn.Micro;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectNotes.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Note;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ItemNotes;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectNotes.Actions
{
	using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
	[UsedImplicitly]
	[RibbonGroup(RibbonGroup.RemoveNoteGroup, RibbonTab.NotesTab)]
	[Shortcut(ModifierKeys.Control, Key.Delete)]
	[Privilege(typeof(RemoveItemNotePrivilege))]
	[RibbonCaption("Remove Note")]
	[RibbonGlyph("RemoveNote")]
	[RibbonOwnerViewId("45062F05-8DAB-4DF3-B05F-AAB5C53EF569")]
	[RibbonToolTip("Remove a note that is not currently allocated to any items.")]
	[RibbonKeyTip("R")]
	public class RemoveItemNoteAction : ReadOnlyAwareReversibleActionBase,
		IHandle<ProjectItemNoteSelectedClientMessage>
	{
		/// <summary>
		/// Delegate that creates a new removal operation from a lock scope and a note id each time
		/// BuildOperation is called.
		/// </summary>
		private readonly RemoveItemNoteReversibleOperation.Factory _removeItemNoteReversibleOperationFactory;

		/// <summary>
		/// Holds the default Guid until the first selection message arrives.
		/// CanExecuteFailedReasons checks it with IsEmpty.
		/// </summary>
		private Guid _selectedNoteId;

		public RemoveItemNoteAction(ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider,
			RemoveItemNoteReversibleOperation.Factory removeItemNoteReversibleOperationFactory) : base(securityProvider,
			productEditionProvider)
		{
			_removeItemNoteReversibleOperationFactory = removeItemNoteReversibleOperationFactory;
		}

		public override IEnumerable<string> CanExecuteFailedReasons
		{
			get
			{
				// The base class's reasons are passed through first. The missing-selection reason
				// is appended after them.
				foreach (var t in base.CanExecuteFailedReasons)
				{
					yield return t;
				}

				if (_selectedNoteId.IsEmpty())
				{
					yield return Resources.NoSelectedNoteId;
				}
			}
		}

		public override IReversibleOperation BuildOperation()
		{
			// Guid is a value type, so the operation receives the id as it is now. Later selection
			// messages do not change an operation that has already been built.
			return _removeItemNoteReversibleOperationFactory(LockScope, _selectedNoteId);
		}

		public void Handle(ProjectItemNoteSelectedClientMessage message)
		{
			_selectedNoteId = message.SelectedNoteId;

			// Raised only after the id is stored, so anything that re-reads
			// CanExecuteFailedReasons sees the new selection.
			NotifyCanExecuteChanged();
		}
	}
}
