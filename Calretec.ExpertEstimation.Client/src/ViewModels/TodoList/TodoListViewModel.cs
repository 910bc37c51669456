/*
 * View model for the single to-do list window. It loads the list from the query service, shows the
 * items in the grid, and answers client broker requests for items, save data, save permission and
 * paste prerequisites. Editing depends on a lock taken through the lock behaviour. Opening an edit
 * acquires the lock, cancelling reloads from the server, and closing asks whether to save before
 * it clears the items and unlocks. Version and LockRecordId come from each loaded list and go back
 * with saves. Find-and-replace turns text edits into one reversible update operation run through
 * OperationHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Serilog;
using System.Threading;
using System.Windows;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ToDo;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewActivators.TodoList;
using Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.TodoList.Operations;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.Dtos.TodoList.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Validation;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.Client.HelperServices.Replace;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ToDoList;
using IActivationContextExecuter = 
	Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter.IActivationContextExecuter;
using GetTodoListItemsClientRequest = 
	Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ToDo.GetTodoListItemsClientRequest;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList
{
	using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
	[ViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
	[ViewModelSavvyHelpTarget(SavvyHelpTarget.TodoList)]
	[Privilege(typeof(EditTodoListPrivilege))]
	public class TodoListViewModel :
		WindowWithUserSettingsViewModel,
		IAmASingleInstance,
		ISaveInTheCloseRoutine,
		IHaveContextMenuItems,
		IHaveActivationContext,
		IHaveSelectionManager,
		IHaveSearchArea,
		IHaveLockScope,
		IMatchActivationContext,
		ISupportReplace,
		IHandle<ChangeIsEditingClientRequest>,
		IHandle<GetLineItemsClientRequest<TodoListItemViewModel>>,
		IHandle<GetPasteBuilderPrerequisitesClientRequest<TodoListItemViewModel>>,
		IHandle<CanSaveClientRequest>,
		IHandle<DataToSaveClientRequest<TodoListDto>>,
		IHandle<TodoListChangedMessage>,
		IHandle<GetTodoListItemsClientRequest>
	{
		private readonly ITodoListQueryService _todoListQueryService;
		private readonly IActivationContextExecuter _activationContextExecuter;
		private readonly UpdateTodoListItemOperation.Factory _updateToDoListItemOperationFactory;
		private readonly IViewModelLockBehaviour _viewModelLockBehaviour;
		/// <summary>
		/// _isEditing is the lock-backed edit session; _isGridEditing only tracks whether a grid
		/// cell editor is open.
		/// </summary>
		private bool _isEditing;
		private bool _isGridEditing;
		/// <summary>
		/// Get-only, so this same instance is shared with the selection manager and handed out to
		/// broker requests; reloads clear and refill it rather than replacing it.
		/// </summary>
		[CollectionValidate]
		public BindableCollectionEx<TodoListItemViewModel> Items { get; } =
			new BindableCollectionEx<TodoListItemViewModel>(true);

		public IActivationContext ActivationContext { get; }

		/// <summary>
		/// The base class supplies LockScope. The clipboard context, activation executer, operation
		/// handler and selection manager all receive it, so their broker traffic is tied to this
		/// window.
		/// </summary>
		public TodoListViewModel(
			IClientEventBroker clientEventBroker,
			ITodoListQueryService todoListQueryService,
			IViewModelLockBehaviour viewModelLockBehaviour,
			IClipboardContext<TodoListItemViewModel, ClipboardModel.ToDoListClipboardModel> clipboardContext,
			ISecurityProvider securityProvider,
			IActivationContextExecuter activationContextExecuter,
			UpdateTodoListItemOperation.Factory updateToDoListItemOperationFactory,
			IActivationContext activationContext=null)
			: base(clientEventBroker, securityProvider)
		{
			ActivationContext = activationContext;
			_todoListQueryService = todoListQueryService;
			_viewModelLockBehaviour = viewModelLockBehaviour;
			_activationContextExecuter = activationContextExecuter;
			_updateToDoListItemOperationFactory = updateToDoListItemOperationFactory;

			clipboardContext.SetLockScope(LockScope);
			_activationContextExecuter.SetLockScope(LockScope);
			OperationHandler = new OperationHandler(clientEventBroker, LockScope);
			_selectionManager = new SelectionManager<TodoListItemViewModel>(clientEventBroker, LockScope, Items);

			DisplayName = "To Do List";
		}

		public SearchArea WindowSearchArea => SearchArea.ToDoList;

		private OperationHandler _operationHandler;
		public OperationHandler OperationHandler
		{
			get => _operationHandler;
			set
			{
				if (_operationHandler == value)
				{
					return;
				}

				_operationHandler = value;
				NotifyOfPropertyChange();
			}
		}

		public bool MatchesActivationContext(IActivationContext activationContext)
		{
			return activationContext is TodoListActivationContext;
		}

		private int _version;
		/// <summary>
		/// Changes only in RefreshTodoList, so it always holds the version of the last list loaded
		/// from the server.
		/// </summary>
		public int Version
		{
			get => _version;
			private set
			{
				if (Equals(_version, value))
				{
					return;
				}

				_version = value;

				NotifyOfPropertyChange(nameof(Version));
			}
		}

		/// <summary>
		/// Also raises IsDirty because IsDirty mirrors IsEditing. It publishes the new state under
		/// this window's LockScope.
		/// </summary>
		public bool IsEditing
		{
			get => _isEditing;
			set
			{
				if (Equals(_isEditing, value))
				{
					return;
				}

				_isEditing = value;
				NotifyOfPropertyChange(nameof(IsDirty));
				NotifyOfPropertyChange(nameof(IsEditing));
				ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
			}
		}

		public bool GridIsEditing
		{
			get => _isGridEditing;
			set
			{
				if (Equals(_isGridEditing, value))
				{
					return;
				}

				_isGridEditing = value;
				NotifyOfPropertyChange();
				ClientEventBroker.PublishClientMessage(new GridIsEditingChangedClientMessage(LockScope, _isGridEditing));
			}
		}

		public void Handle(CanSaveClientRequest message)
		{
			message.CanSave = IsValid();
			message.IsHandled = true;
		}

		/// <summary>
		/// Cancelled cancels any open cell edit, unlocks, and reloads from the server, which
		/// discards local edits. Opened takes the lock; if that fails it alerts and returns,
		/// leaving IsEditing unchanged. Any other reason unlocks. IsEditing ends true only for
		/// Opened.
		/// </summary>
		[HandleOnMainThread]
		public void Handle(ChangeIsEditingClientRequest message)
		{
			message.IsHandled = true;

			if (message.Reason == ChangeIsEditingReason.Cancelled)
			{
				(GetView() as ICanCancelEditing)?.CancelEditing();
				_viewModelLockBehaviour.Unlock();

				var request = new GetToDoListRequest();
				RefreshTodoList(_todoListQueryService.GetTodoList(request).TodoListDto);
			}

			else if (message.Reason == ChangeIsEditingReason.Opened)
			{
				if (!_viewModelLockBehaviour.Lock())
				{
					Alert.OfError("Todo List", Resources.UnableToEditLockedItemAlert);
					return;
				}
			}

			else
			{
				_viewModelLockBehaviour.Unlock();
			}

			IsEditing = message.Reason == ChangeIsEditingReason.Opened;
		}

		/// <summary>
		/// Every item goes into the DTO together with the LockId and Version from the last load, so
		/// the save carries the lock and version it was based on.
		/// </summary>
		public void Handle(DataToSaveClientRequest<TodoListDto> message)
		{
			var items = Items.Select(item =>
				new TodoListItemDto(
					item.Id,
					item.DateEntered,
					item.Description,
					item.EnteredBy,
					item.RequiredByDate,
					item.CompletionDate,
					item.Responsibility,
					item.Priority,
					item.Comment));

			var todoListDto = new TodoListDto
			{
				LockId = LockRecordId,
				Version = Version,
				Items = items.ToList()
			};

			message.Data = todoListDto;
			message.IsHandled = true;
		}

		public void Handle(GetLineItemsClientRequest<TodoListItemViewModel> message)
		{
			message.Items = Items;
			message.IsHandled = true;
		}

		public void Handle(GetPasteBuilderPrerequisitesClientRequest<TodoListItemViewModel> message)
		{
			message.AllItems = Items;
			message.FocusedItemIndex = _selectionManager.FocusedItemIndex;
			message.FocusedColumnFieldName = _selectionManager.FocusedColumn.FieldName;
			message.IsHandled = true;
		}

		/// <summary>
		/// Replaces all items with the pushed list; this method does not check IsEditing first.
		/// </summary>
		public void Handle(TodoListChangedMessage message)
		{
			RefreshTodoList(message.TodoList);
		}

		private readonly SelectionManager<TodoListItemViewModel> _selectionManager;
		public ISelectionManager SelectionManager => _selectionManager;

		private bool _isClosing;
		public bool CloseRoutineStartedExecution
		{
			get => _isClosing;
			set
			{
				if (Equals(_isClosing, value))
				{
					return;
				}

				_isClosing = value;

				NotifyOfPropertyChange(nameof(CloseRoutineStartedExecution));
			}
		}

		/// <summary>
		/// Any open edit session counts as unsaved, whether or not a value changed.
		/// </summary>
		public bool IsDirty => IsEditing;

		/// <summary>
		/// e.Handled becomes true when there is no CopyAction or it cannot run.
		/// </summary>
		public virtual IEnumerable<IResult> OnCopyingToClipboard(CopyingToClipboardEventArgs e)
		{
			e.Handled = !(GetAction<CopyAction>()?.CanExecute ?? false);
			return null;
		}

		public override void PopulateData()
		{
			var request = new GetToDoListRequest();
			var response = _todoListQueryService.GetTodoList(request);

			var list = response.TodoListDto;
			RefreshTodoList(list);
		}

		/// <summary>
		/// Base initialization results come first. The lock behaviour is then attached before the
		/// view is marked ready.
		/// </summary>
		public override IEnumerable<IResult> Initialize()
		{
			foreach (var result in base.Initialize())
			{
				yield return result;
			}

			_viewModelLockBehaviour.Attach(this);
			IsReady = true;
		}

		/// <summary>
		/// The selection manager is disposed only on close, not on plain deactivation.
		/// </summary>
		protected override void OnDeactivate(bool close)
		{
			if (close)
			{
				SelectionManager.Dispose();
			}

			base.OnDeactivate(close);
		}

		/// <summary>
		/// Clears and rebuilds every item view model, so unsaved local values are lost, and takes
		/// LockId and Version from the list.
		/// </summary>
		private void RefreshTodoList(TodoListDto list)
		{
			Items.Clear();
			Items.AddRange(list.Items.Select(item => new TodoListItemViewModel(item)));
			LockRecordId = list.LockId;
			Version = list.Version;
		}

		/// <summary>
		/// There is no prompt unless editing. Without save privilege the choice is OK/Cancel;
		/// otherwise it is Yes/No/Cancel. Cancel stops the close. Yes saves and stops the close if
		/// saving fails or there is no SaveAction. No and OK fall through to clearing and
		/// unlocking.
		/// </summary>
		public override IEnumerable<IResult> GetCloseRoutine()
		{
			if (!IsEditing)
			{
				yield break;
			}

			ShowMessageBox messageBoxResult;

			if (PrivilegeResultDisallowed)
			{
				messageBoxResult = Show.MessageBox(Resources.SaveChangesDisallowed, Resources.ToDoList, MessageBoxButton.OKCancel, MessageBoxImage.None);
			}
			
			else
			{
				messageBoxResult =  Show.MessageBox(Resources.SaveChangesQuestionForToDo, Resources.ToDoList, MessageBoxButton.YesNoCancel, MessageBoxImage.None);
			}

			yield return messageBoxResult;

			// Set only once the user has answered the prompt.
			CloseRoutineStartedExecution = true;

			switch (messageBoxResult.Result)
			{
				case MessageBoxResult.Cancel:
					yield return Stop.Now();
					break;
				case MessageBoxResult.Yes:
					var saveResult = GetAction<SaveAction>()?.DoSave() ?? false;
					if (!saveResult)
					{
						yield return Stop.Now();
					}
					break;
			}

			Items.Clear();
			_viewModelLockBehaviour.Unlock();
		}

		public void BeginningEdit(ShowingEditorEventArgs e)
		{
			GridIsEditing = true;
		}

		public void CellEditEnded(EditorEventArgs e)
		{
			GridIsEditing = false;
		}

		/// <summary>
		/// Fetches the server list first. While editing, it refreshes the lock state and tries to
		/// take the lock again, and sets IsEditing to the outcome on the UI thread. If the lock
		/// fails, or the versions differ (say local 3, server 4), it reloads and reports an error,
		/// dropping local edits. When not editing, it simply reloads.
		/// </summary>
		public override OnlineResult GoOnline()
		{
			var request = new GetToDoListRequest();
			var onlineResult = OnlineResult.Success;
			var serverList = _todoListQueryService.GetTodoList(request).TodoListDto;

			if (IsEditing)
			{
				_viewModelLockBehaviour.Refresh();
				var acquiredLock = _viewModelLockBehaviour.Lock();
				Execute.OnUIThread(() => IsEditing = acquiredLock);

				if (!acquiredLock)
				{
					RefreshTodoList(serverList);
					onlineResult = new OnlineResult(OnlineResultStatus.Error, $"Could not lock todo list. It is currently locked by {LockedBy}.");
				}

				else if (serverList.Version != Version)
				{
					RefreshTodoList(serverList);
					onlineResult = new OnlineResult(OnlineResultStatus.Error, "Todo list has changed.");
				}
			}
			else
			{
				RefreshTodoList(serverList);
			}

			IsOffline = false;
			return onlineResult;
		}

		public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
		{
			return new TodoListViewLayoutModel { ViewId = viewId };
		}

		/// <summary>
		/// contexts and fields are parallel arrays read at the same index, so fields needs at least
		/// as many entries as contexts. Contexts of the wrong type, missing items and unreadable
		/// fields become error messages and do not stop the loop. Changes where the text is
		/// unchanged are skipped by AddChange, and all remaining changes run as one operation.
		/// </summary>
		public bool ExecuteReplace(IActivationContext[] contexts, string[] fields, string searchTerm, string replacementTerm)
		{
			var operationBuilder = new UpdateToDoListItemOperationBuilder(_updateToDoListItemOperationFactory);
			var errors = new List<string>();

			if (!IsEditing)
			{
				Alert.OfWarning("Replace", "Can not replace text as the Todo List is not currently in edit mode.");
				return false;
			}
			
			for (var contextIndex = 0; contextIndex < contexts.Length; contextIndex++)
			{
				var context = contexts[contextIndex] as TodoListActivationContext;
				var fieldName = fields[contextIndex];

				if (context == null)
				{
					errors.Add(contexts[contextIndex].GetType().Name + " was not of type TodoListActivationContext.");
					continue;
				}

				var item = Items.FirstOrDefault(line => line.Id == context.Id);

				if (item == null)
				{
					errors.Add($"No To Do item found with Id: {context.Id}.");
					continue;
				}

				string originalValue;
				try
				{
					originalValue = GetFieldValue(item, fieldName);
				}
				catch (Exception e)
				{
					Log.Error(e, e.Message);
					errors.Add(e.Message);
					continue;
				}
				

				var updatedValue = TextReplaceHelperService.ReplaceTextInString(originalValue, searchTerm, replacementTerm, true);

				// Spaces are removed so a display name such as "Entered By" parses to EnteredBy.
				// Each item and field pair may appear once, because AddToUpdates throws on a
				// repeat.
				operationBuilder.AddChange(item.Id, (ToDoListFields)Enum.Parse(typeof(ToDoListFields), fieldName.Replace(" ", "")), originalValue, updatedValue);
			}

			if (operationBuilder.HasChange)
			{
				OperationHandler.Execute(operationBuilder.GetOperation(LockScope));
			}

			if (errors.Any())
			{
				// Only the first ten errors are listed. The method still returns true, so false
				// means only that the list was not in edit mode.
				Alert.OfWarning("Replace", $"Some values could not be replaced.\r\n{string.Join(",\r\n", errors.Take(10))}");
			}

			return true;
		}

		/// <summary>
		/// Only the four text fields can be replaced; other fields throw NotSupportedException and
		/// unparsable names throw ArgumentException. ExecuteReplace catches both and turns them
		/// into error messages.
		/// </summary>
		public string GetFieldValue(object vm, string fieldName)
		{
			var item = vm as TodoListItemViewModel;

			if (item == null)
			{
				throw new ArgumentException($"{vm.GetType().Name} is not of type TodoListItemViewModel.");
			}

			if (TextReplaceHelperService.CheckField(fieldName, out ToDoListFields toDoListFieldsEnum))
			{
				switch (toDoListFieldsEnum)
				{
					case ToDoListFields.Comment:
						return item.Comment;
					case ToDoListFields.Description:
						return item.Description;
					case ToDoListFields.Responsibility:
						return item.Responsibility;
					case ToDoListFields.EnteredBy:
						return item.EnteredBy;
					default:
						throw new NotSupportedException($"{toDoListFieldsEnum} does not support replace");
				}
			}

			throw new ArgumentException($"{fieldName} does not parse to a valid ToDoListFields value.");
		}

		/// <summary>
		/// Requests for other lock scopes are left unhandled for another window. The caller gets a
		/// snapshot array, not the live collection.
		/// </summary>
		public void Handle(GetTodoListItemsClientRequest request)
		{
			if (request.ScopeId != LockScope)
				return;

			request.Items = Items.ToArray();
			request.IsHandled = true;
		}
	}
}
