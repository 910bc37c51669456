// Stands in for Caliburn.Micro's Screen: a view model with a display name and a lifecycle. The first
// activation initializes it (OnInitialize / OnInitializeAsync), each activation and deactivation calls the
// hooks (OnActivate / OnActivateAsync, OnDeactivate / OnDeactivateAsync) and raises the events; closing asks
// the guard (CanClose, which by default answers CanCloseAsync) and is done by the conductor that owns the
// screen, else by closing its views (the window that shows it), else by deactivating it with close.
// The 3.x members (parts 006, 007, 013) start the work; the 4.x hooks and members that the product selector
// UI (003) overrides or calls are here too, and the work runs to its end at once unless such a hook awaits.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public class Screen : ViewAware, IScreen, IChild
    {
        private string _displayName;
        private bool _isActive;
        private bool _isInitialized;
        private object _parent;

        public Screen()
        {
            _displayName = GetType().FullName;
        }

        public virtual string DisplayName
        {
            get => _displayName;
            set
            {
                _displayName = value;
                NotifyOfPropertyChange(nameof(DisplayName));
            }
        }

        public bool IsActive
        {
            get => _isActive;
            private set
            {
                _isActive = value;
                NotifyOfPropertyChange(nameof(IsActive));
            }
        }

        public virtual object Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                NotifyOfPropertyChange(nameof(Parent));
            }
        }

        public event EventHandler<DeactivationEventArgs> Deactivated;

        void IActivate.Activate()
        {
            TaskRunner.Observe(RunActivationAsync(CancellationToken.None));
        }

        /// <summary>The activation's work; the window manager waits for it before showing the window.</summary>
        internal async Task RunActivationAsync(CancellationToken cancellationToken)
        {
            if (IsActive)
            {
                return;
            }

            if (!_isInitialized)
            {
                _isInitialized = true;
                OnInitialize();
                await OnInitializeAsync(cancellationToken);
            }

            IsActive = true;
            OnActivate();
            await OnActivateAsync(cancellationToken);
        }

        void IDeactivate.Deactivate(bool close)
        {
            TaskRunner.Observe(RunDeactivationAsync(close, CancellationToken.None));
        }

        private async Task RunDeactivationAsync(bool close, CancellationToken cancellationToken)
        {
            // An inactive screen is still closed (its views forgotten) when it was ever initialized.
            if (!IsActive && !(_isInitialized && close))
            {
                return;
            }

            IsActive = false;
            OnDeactivate(close);
            await OnDeactivateAsync(close, cancellationToken);
            Deactivated?.Invoke(this, new DeactivationEventArgs { WasClosed = close });
            if (close)
            {
                ForgetViews();
            }
        }

        /// <summary>Calls back whether the screen may close, as CanCloseAsync answers (true unless overridden).</summary>
        public virtual void CanClose(Action<bool> callback)
        {
            var answer = CanCloseAsync();
            if (answer.IsCompleted)
            {
                callback(answer.Status == TaskStatus.RanToCompletion && answer.Result);
                return;
            }

            var scheduler = SynchronizationContext.Current != null
                ? TaskScheduler.FromCurrentSynchronizationContext()
                : TaskScheduler.Default;
            answer.ContinueWith(t => callback(t.Status == TaskStatus.RanToCompletion && t.Result), scheduler);
        }

        /// <summary>The 4.x guard (003): true unless overridden.</summary>
        public virtual Task<bool> CanCloseAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Closes the screen: through its conductor when it has one, else by closing the views that show
        /// it (a window gets the dialog result), else by deactivating it with close once the guard allows.
        /// </summary>
        public virtual void TryClose(bool? dialogResult = null)
        {
            if (Parent is IConductor conductor)
            {
                conductor.DeactivateItem(this, true);
                return;
            }

            TaskRunner.Observe(CloseWithoutConductorAsync(dialogResult));
        }

        /// <summary>The 4.x form of TryClose (003): closes as TryClose, awaiting the guard and deactivation
        /// of a screen without a conductor.</summary>
        public virtual Task TryCloseAsync(bool? dialogResult = null)
        {
            if (Parent is IConductor conductor)
            {
                conductor.DeactivateItem(this, true);
                return TaskRunner.Completed;
            }

            return CloseWithoutConductorAsync(dialogResult);
        }

        private async Task CloseWithoutConductorAsync(bool? dialogResult)
        {
            var views = AttachedViews.ToList();
            if (views.Count > 0 && views.Any(view => ViewClosing.TryClose(view, dialogResult)))
            {
                return;
            }

            var guard = new TaskCompletionSource<bool>();
            CanClose(canClose => guard.TrySetResult(canClose));
            if (await guard.Task)
            {
                await RunDeactivationAsync(true, CancellationToken.None);
            }
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            return TaskRunner.Completed;
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual Task OnActivateAsync(CancellationToken cancellationToken)
        {
            return TaskRunner.Completed;
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        protected virtual Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            return TaskRunner.Completed;
        }
    }

    internal static class TaskRunner
    {
        public static readonly Task Completed = Task.FromResult(true);

        /// <summary>
        /// Lets a started task run on; a failure that has already happened is thrown to the caller, a
        /// later one is observed so it does not go unnoticed by the finalizer.
        /// </summary>
        public static void Observe(Task task)
        {
            if (task.IsFaulted)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
            }

            if (!task.IsCompleted)
            {
                task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
            }
        }
    }
}
