/*
 * Removes the codes currently selected in the code-detail grid through a reversible operation,
 * bound to Ctrl+Delete and a ribbon button. Selection arrives through
 * SelectionChangedClientMessage: Handle stores a copy in SelectedItems and re-triggers the
 * can-execute check. CanExecuteFailedReasons uses that selection to explain why removal is
 * blocked. BuildOperation turns it into a RemoveItemOperation for the code set of the first
 * selected item.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Codes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;
using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;

[RibbonGroup(RibbonGroup.TopPaneEdit, 2)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[RibbonCaption("Remove Code")]
[RibbonGlyph("RemoveItem", IconSize.Size14)]
[RibbonToolTip("Remove selected code.")]
[Privilege(typeof(RemoveCodesPrivilege))]
[Shortcut(ModifierKeys.Control, Key.Delete)]
[RibbonKeyTip("D")]
public class RemoveCodeItemAction : ReadOnlyAwareReversibleActionBase,
	IHandle<SelectionChangedClientMessage<CodeViewModel>>, IButtonAction
{
#region Fields

	/// <summary>
	/// Factory delegate taking the lock scope, the ids to remove and the owning code set id.
	/// </summary>
	private readonly RemoveItemOperation.Factory _removeItemOperationFactory;
	/// <summary>
	/// Null until the first selection message; after that the setter keeps it non-null.
	/// </summary>
	private CodeViewModel[] _selectedItems;

	#endregion

#region Constructors

	public RemoveCodeItemAction(
		RemoveItemOperation.Factory removeItemOperationFactory,
		ISecurityProvider securityProvider,
		IProductEditionProvider productEditionProvider) : base(
		securityProvider, productEditionProvider)
	{
		_removeItemOperationFactory = removeItemOperationFactory;
	}

#endregion

#region Properties

	/// <summary>
	/// Lists the base class's reasons first, then at most one kind of selection reason. With an
	/// empty selection it yields NoItemSelected. When there is no Standard code, Root and
	/// Misallocation messages are added separately: [Root, Misallocation] gives both, [Root] gives
	/// only the root message. Otherwise the lock message appears only if every selected item is
	/// locked: two locked Standard codes give AllItemsLocked, while a locked Standard code plus an
	/// unlocked Root gives nothing.
	/// </summary>
	public override IEnumerable<string> CanExecuteFailedReasons
	{
		get
		{
			foreach (var originalMessage in base.CanExecuteFailedReasons)
			{
				yield return originalMessage;
			}

			// Taking a snapshot keeps the checks below consistent if the selection changes while
			// this is enumerated; a null selection becomes an empty array.
			var localSelectedItems = SelectedItems?.ToArray() ?? [];
			var filteredItems = localSelectedItems.Where(item => item.CodeType == CodeType.Standard).ToArray();

			if (localSelectedItems.IsNullOrEmpty())
				yield return Resources.NoItemSelectedErrorMessage;
			else if (filteredItems.IsNullOrEmpty())
			{
				if (CheckSelectedItemsForCodeType(localSelectedItems, CodeType.Root))
					yield return Resources.CodesCantDeleteRoot;

				if (CheckSelectedItemsForCodeType(localSelectedItems, CodeType.Misallocation))
					yield return Resources.CodesCantDeleteMisalloc;
			}
			else if (localSelectedItems.All(item => item.IsLocked))
				yield return Resources.AllItemsLockedErrorMessage;
		}
	}

#endregion

#region Methods

	/// <summary>
	/// The code set id comes from the first selected item only. An empty or missing selection
	/// leaves the id null and throws ArgumentException. The ids of all selected items are passed as
	/// given.
	/// </summary>
	public override IReversibleOperation BuildOperation()
	{
		var selectedCodeSetId = SelectedItems?.FirstOrDefault()?.CodeSetId;
		if (!selectedCodeSetId.HasValue)
			throw new ArgumentException("Code Set Id is null.");

		var operation = _removeItemOperationFactory(
			LockScope,
			SelectedItems.Select(item => item.Id).ToList(),
			selectedCodeSetId.Value);

		return operation;
	}

	private bool CheckSelectedItemsForCodeType(CodeViewModel[] selectedCodes,
		CodeType codeType)
	{
		return selectedCodes.Any(item => item.CodeType == codeType);
	}

	/// <summary>
	/// Stores the new selection and then re-evaluates can-execute, so CanExecuteFailedReasons
	/// reflects the current selection.
	/// </summary>
	public void Handle(SelectionChangedClientMessage<CodeViewModel> message)
	{
		SelectedItems = message.SelectedItems;
		NotifyCanExecuteChanged();
	}

	protected CodeViewModel[] SelectedItems
	{
		get { return _selectedItems; }
		private set
		{
			// For arrays, Equals compares references, so a new array with the same contents still
			// counts as a change and raises notifications.
			if (Equals(_selectedItems, value))
			{
				return;
			}

			// Copying detaches the stored selection from the message's array, and null becomes an
			// empty array.
			_selectedItems = value?.ToArray() ?? [];
			// With no argument, Caliburn.Micro fills in the caller's name, so this raises the
			// change for SelectedItems.
			NotifyOfPropertyChange();
		}
	}

#endregion
}
