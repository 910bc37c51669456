using Caliburn.Micro;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// Base of the client's screens: a Caliburn screen that belongs to a lock scope, talks to the
    /// client event broker and says when it is ready, read-only or valid.
    /// </summary>
    public abstract class ViewModel : Screen, IHaveLockScope, IAmAViewModel, IHandle, IHandle<UsabilityUpdatedClientMessage>,
        IHandle<GetViewModelClientRequest>
    {
        private bool _isReady;
        private bool _isReadOnly;
        private bool _isClosing;

        protected ViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
        {
            ClientEventBroker = clientEventBroker;
            SecurityProvider = securityProvider;
            LockScope = Guid.NewGuid();
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected ISecurityProvider SecurityProvider { get; }

        public Guid LockScope { get; private set; }

        /// <summary>
        /// Reports a grid's selection to the actions in the screen's lock scope: its selected rows,
        /// else its focused row (the grid's SelectedItems and CurrentItem).
        /// </summary>
        protected void PublishGridSelection<T>(IList<T> selectedItems, T focusedItem, IList<T> allItems) where T : class =>
            ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<T>(LockScope,
                selectedItems.Count > 0 ? selectedItems.ToArray() : focusedItem == null ? Array.Empty<T>() : new[] { focusedItem }, focusedItem)
            {
                AllItems = allItems,
                FocusedItemIndex = allItems.IndexOf(focusedItem)
            });

        public virtual void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
            NotifyOfPropertyChange(nameof(LockScope));
            (GetView() as IHaveLockScope)?.SetLockScope(lockScope);
        }

        /// <summary>
        /// The view takes this screen's scope, so the scoped messages for it reach it.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            (view as IHaveLockScope)?.SetLockScope(LockScope);
        }

        /// <summary>
        /// Whether the screen validates its data as soon as its view has loaded.
        /// </summary>
        public bool CanValidationOnLoad { get; set; }

        public virtual bool IsReady
        {
            get => _isReady;
            set
            {
                if (_isReady == value) return;
                _isReady = value;
                NotifyOfPropertyChange();
                // The ribbon of this lock scope runs its actions only while the screen is ready.
                ClientEventBroker?.PublishClientMessage(new IsReadyChangedClientMessage(LockScope, value));
            }
        }

        public virtual bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (_isReadOnly == value) return;
                _isReadOnly = value;
                NotifyOfPropertyChange();
                // The ribbon and the properties pane of this lock scope follow the screen's read-only state.
                ClientEventBroker?.PublishClientMessage(new ViewModelReadOnlyChangedClientMessage(LockScope, value));
            }
        }

        /// <summary>
        /// Whether the screen's data passes the data annotations on its properties ([Required], [CustomValidation], ...).
        /// </summary>
        public virtual bool IsValid() => Calretec.ExpertEstimation.Extensions.ValidationExtensions.Validate(this);

        /// <summary>
        /// Whether the view re-reads its edited (dirty) bindings when the screen is validated, so a
        /// value typed but not yet committed is checked too.
        /// </summary>
        public bool ReevaluateDirtyBindingOnValidation { get; set; }

        /// <summary>
        /// Set by the code that closes the screen while its close routine runs, so checks that
        /// would block closing can stand aside.
        /// </summary>
        public bool IsClosing
        {
            get => _isClosing;
            set
            {
                if (_isClosing == value) return;
                _isClosing = value;
                // The ribbon of this lock scope stands still while the screen closes.
                ClientEventBroker?.PublishClientMessage(new Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ViewModels.ViewModelClosingChangedClientMessage(LockScope, value));
            }
        }

        /// <summary>
        /// The screen's [ViewId], or null when it has none.
        /// </summary>
        public virtual Guid? GetViewId() => GetType().GetCustomAttribute<ViewIdAttribute>()?.ViewId;

        /// <summary>
        /// The coroutine run when the screen is opened, before it is shown.
        /// </summary>
        public virtual IEnumerable<IResult> Initialize()
        {
            yield break;
        }

        /// <summary>
        /// Opening the screen (its first activation, as a tab or a dialog) loads its data
        /// (PopulateData, off the UI thread) and then runs its Initialize coroutine; a screen opened
        /// for an activation context is then handed that context.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.ExecuteCoroutine(Start, e =>
            {
                if (!e.WasCancelled && e.Error == null && this is IHaveActivationContext { ActivationContext: { } context })
                {
                    ClientEventBroker.PublishClientMessage(new Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell.InitializeWithClientMessage(LockScope, context));
                }
            });
        }

        private IEnumerable<IResult> Start()
        {
            yield return Calretec.ExpertEstimation.ClientInfrastructure.Results.AsyncTask.For(PopulateData);
            foreach (var result in Initialize())
            {
                yield return result;
            }
        }

        /// <summary>
        /// The coroutine run before the screen closes (e.g. asking to save).
        /// </summary>
        public virtual IEnumerable<IResult> GetCloseRoutine()
        {
            yield break;
        }

        private bool _isOffline;

        /// <summary>
        /// True while the connection to the server is lost; GoOnline clears it.
        /// </summary>
        public bool IsOffline
        {
            get => _isOffline;
            set
            {
                if (_isOffline == value) return;
                _isOffline = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Run when the connection to the server is back: the screen reloads or re-locks what it
        /// needs and says whether that worked.
        /// </summary>
        public virtual Calretec.ExpertEstimation.ClientInfrastructure.Results.OnlineResult GoOnline()
        {
            IsOffline = false;
            return Calretec.ExpertEstimation.ClientInfrastructure.Results.OnlineResult.Success;
        }

        /// <summary>
        /// Loads the screen's data into its view model.
        /// </summary>
        public virtual void PopulateData()
        {
        }

        /// <summary>
        /// The project's edition, feature usage or lock changed; screens whose content depends on
        /// them override this. The read-only state is read again.
        /// </summary>
        public virtual void Handle(UsabilityUpdatedClientMessage message)
        {
            NotifyOfPropertyChange(nameof(IsReadOnly));
        }

        /// <summary>
        /// The screen of the request's lock scope answers with itself (when the request names a
        /// type, only a screen of that type), e.g. to the actions of its ribbon.
        /// </summary>
        public void Handle(GetViewModelClientRequest message)
        {
            if (message.ViewModelType == null || message.ViewModelType.IsInstanceOfType(this))
            {
                message.ViewModel = this;
                message.IsHandled = true;
            }
        }

        /// <summary>
        /// The ribbon action of type T that the ribbon of this screen's lock scope holds, or null
        /// when its ribbon has none.
        /// </summary>
        protected T GetAction<T>() where T : class
        {
            var request = new Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.GetRibbonActionScopedClientRequest(LockScope, typeof(T));
            ClientEventBroker.PublishClientRequest(request, false);
            return request.RibbonAction?.Action as T;
        }

        /// <summary>
        /// The record whose server lock guards the screen's data (e.g. the to-do list's or a
        /// note's lock id); Guid.Empty while the screen has none.
        /// </summary>
        public Guid LockRecordId { get; set; }

        /// <summary>
        /// Who holds the lock of LockRecordId when this client could not take it.
        /// </summary>
        public string LockedBy { get; private set; }

        public void SetLockedBy(string lockedBy)
        {
            LockedBy = lockedBy;
            NotifyOfPropertyChange(nameof(LockedBy));
        }

        /// <summary>
        /// Whether the privilege check of the screen's lock scope refuses saving. Each read asks
        /// again; a scope nobody answers for is not refused.
        /// </summary>
        public bool PrivilegeResultDisallowed
        {
            get
            {
                var request = new Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.GetPrivilegeResultDisallowedClientRequest(LockScope);
                ClientEventBroker.PublishClientRequest(request, false);
                return request.PrivilegeResultDisallowed;
            }
        }

        /// <summary>
        /// The alerts shown in the banner above the screen.
        /// </summary>
        public BindableCollection<StaticClientMessage> BannerMessages { get; } = new BindableCollection<StaticClientMessage>();

        /// <summary>
        /// The alerts the screen wants shown now; none by default.
        /// </summary>
        /// <summary>
        /// Runs the callback without raising property change notifications, as
        /// PropertyChangedBaseEx does; the previous state comes back even when the callback throws.
        /// </summary>
        protected void SuppressPropertyChanges(Action callback)
        {
            var oldValue = IsNotifying;
            try
            {
                IsNotifying = false;
                callback();
            }
            finally
            {
                IsNotifying = oldValue;
            }
        }

        protected virtual List<StaticClientMessage> GetNewBannerMessages()
        {
            return new List<StaticClientMessage>();
        }

        /// <summary>
        /// Replaces the banner alerts with those GetNewBannerMessages gives now.
        /// </summary>
        protected void UpdateMessages()
        {
            BannerMessages.Clear();
            BannerMessages.AddRange(GetNewBannerMessages());
        }
    }
}
