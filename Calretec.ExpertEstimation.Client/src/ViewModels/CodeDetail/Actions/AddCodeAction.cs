/*
 * Adds a new code through a ribbon button or keyboard shortcut. The action tracks the code focused
 * in the view through focused-item messages. When it builds its operation, it publishes a
 * parent-id request for its lock scope. It then passes three values to the add-operation factory:
 * the lock scope, the focused code's parent id (Guid.Empty when nothing is focused) and the Id the
 * request carries after publishing.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Codes;
using System;
using System.Windows.Input;
using Key = System.Windows.Input.Key;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions
{
	/// <summary>
	/// The attributes place the action in the main codes ribbon group, bind it to Ctrl+Shift+Plus
	/// and gate it behind AddCodePrivilege.
	/// </summary>
	[RibbonGroup(RibbonGroup.Main_CodesActions)]
	[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
	[Shortcut(ModifierKeys.Control | ModifierKeys.Shift, Key.OemPlus)]
	[Privilege(typeof(AddCodePrivilege))]
	[RibbonKeyTip("A")]
	[RibbonCaption("Add Code")]
	[RibbonToolTip("Adds a new Code to the current Code Set.")]
	[RibbonGlyph("AddItem", IconSize.Size14)]
	public class AddCodeAction : ReadOnlyAwareReversibleActionBase,
		IHandle<FocusedItemChangedClientMessage<CodeViewModel>>
	{
		private readonly AddCodeOperation.Factory _addOperationFactory;
		private readonly IClientEventBroker _clientEventBroker;

		/// <summary>
		/// Stays null until the first focus message arrives, and a message can also set it back to
		/// null; either way BuildOperation falls back to Guid.Empty as the parent.
		/// </summary>
		protected CodeViewModel FocusedItem;

		public AddCodeAction(AddCodeOperation.Factory addOperationFactory, IClientEventBroker clientEventBroker, 
			ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
		{
			_addOperationFactory = addOperationFactory;
			_clientEventBroker = clientEventBroker;
		}

		public override IReversibleOperation BuildOperation()
		{
			// The request must be published before its Id is read, because the Id is passed to the
			// factory as it stands after the broker has handled the request.
			var requestId = new GetParentIdClientRequest(LockScope);
			_clientEventBroker.PublishClientRequest(requestId);
			return _addOperationFactory(LockScope, FocusedItem?.ParentId ?? Guid.Empty, requestId.Id);
		}

		/// <summary>
		/// Each message replaces the stored item, so the action always builds against the most
		/// recently focused code.
		/// </summary>
		public void Handle(FocusedItemChangedClientMessage<CodeViewModel> clientMessage)
		{
			FocusedItem = clientMessage.FocusedItem;
		}
	}
}
