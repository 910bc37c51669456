/*
 * Runs an install, upgrade or uninstall of a product's components when a DoInstallationRequest
 * arrives, and exposes status text, a progress bar value and a log of progress entries for the
 * view to bind to. HandleAsync resets the view state and subscribes ProgressChanged to a new
 * Progress<UpdatedProgress>, which it wraps in a reporter from the injected factory. It then hands
 * off to one of three private loops, which run the components in order through the engine matched
 * by name and stop at the first failure. IsInProgress, _installActionType and the cancellation
 * token source are shared with CanCloseAsync, which refuses to close while a run is active and
 * cancels it if the user confirms. When a run ends, a reload message is always published; success
 * switches to the main tab, while failure leaves the bar full and the error shown.
 */
namespace Calretec.ProductSelector.UI.ViewModels
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Threading;
    using System.Threading.Tasks;

    using CommandLine;

    using Calretec.ProductSelector.Contracts;
    using Calretec.ProductSelector.Core.Engine;
    using Calretec.ProductSelector.Core.Engine.Models;
    using Calretec.ProductSelector.Core.Enums;
    using Calretec.ProductSelector.Core.Extensions;
    using Calretec.ProductSelector.Core.Models;
    using Calretec.ProductSelector.UI.Infrastructure;
    using Calretec.ProductSelector.UI.Messages;

    using Autofac.Features.OwnedInstances;

    using Caliburn.Micro;

    using Serilog;

    #endregion

    /// <summary>
    /// The installation view model.
    /// </summary>
    public sealed class InstallationViewModel : ViewModelBase, IHandle<DoInstallationRequest>, IDisposable
    {
        #region Fields

        /// <summary>
        /// Shown by Reset at the start of each request; the install, upgrade and uninstall loops
        /// overwrite it at once with their own text.
        /// </summary>
        private const string InstallationInProgress = "Installation in progress...";

        /// <summary>
        /// Used to publish the tab-change and reload messages, and also handed to each
        /// ConfirmCloseViewModel the close check creates.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Searched by component name through InstallEngineComponentMatcher once per component in
        /// every loop.
        /// </summary>
        private readonly IInstallEngine[] _installEngines;

        private readonly IWindowManager _windowManager;

        /// <summary>
        /// Called once per request in HandleAsync to wrap that request's
        /// Progress&lt;UpdatedProgress&gt;; the resulting reporter is passed to every engine call
        /// and used for the final log line.
        /// </summary>
        private readonly Func<IProgress<UpdatedProgress>, IProgressReporter> _progressReporterFactory;

        /// <summary>
        /// The install in progress.
        /// </summary>
        private bool _isInProgress;

        /// <summary>
        /// The error exists.
        /// </summary>
        private bool _errorExists;

        /// <summary>
        /// The error message.
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// The progress value.
        /// </summary>
        private int _progressValue;

        /// <summary>
        /// The is indeterminate.
        /// </summary>
        private bool _isIndeterminate;

        /// <summary>
        /// The status text.
        /// </summary>
        private string _statusText = "All quite here .... ";

        /// <summary>
        /// The cancellation token source for install.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSourceForInstall;

        /// <summary>
        /// Assigned from the request in HandleAsync; CanCloseAsync reads it only while IsInProgress
        /// is true, to choose its warning text.
        /// </summary>
        private InstallActionType _installActionType = InstallActionType.None;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallationViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">
        /// The event aggregator.
        /// </param>
        /// <param name="installEngines">
        /// The install engines.
        /// </param>
        /// <param name="windowManager">
        /// The window manager.
        /// </param>
        /// <param name="progressReporterFactory">
        /// The progress reporter factory.
        /// </param>
        public InstallationViewModel(
            IEventAggregator eventAggregator,
            IInstallEngine[] installEngines,
            IWindowManager windowManager,
            Func<IProgress<UpdatedProgress>, IProgressReporter> progressReporterFactory)
            : base(eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _installEngines = installEngines;
            _windowManager = windowManager;
            _progressReporterFactory = progressReporterFactory;
            // The view starts hidden and becomes visible when the first DoInstallationRequest is
            // handled.
            DisplayName = "Progress";
            IsVisible = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the status text.
        /// </summary>
        public string StatusText
        {
            get
            {
                return _statusText;
            }

            set
            {
                // The equality guard here and in the other setters avoids raising a change
                // notification when the value has not changed.
                if (value == _statusText)
                {
                    return;
                }

                _statusText = value;
                this.NotifyOfPropertyChange("StatusText");
            }
        }

        /// <summary>
        /// ProgressChanged appends entries on the UI thread, and Reset clears them at the start of
        /// each accepted request, so the list only holds the latest run's log.
        /// </summary>
        public BindableCollection<LogEntry> ProgressInformation { get; } = new BindableCollection<LogEntry>();

        /// <summary>
        /// Gets the progress value.
        /// </summary>
        public int ProgressValue
        {
            get
            {
                return _progressValue;
            }

            set
            {
                if (value == _progressValue)
                {
                    return;
                }

                _progressValue = value;
                this.NotifyOfPropertyChange("ProgressValue");
            }
        }

        /// <summary>
        /// Gets the is indeterminate.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return _isIndeterminate;
            }

            set
            {
                // True whenever the most recent update handled during a run carried no progress
                // value.
                if (value == _isIndeterminate)
                {
                    return;
                }

                _isIndeterminate = value;
                this.NotifyOfPropertyChange("IsIndeterminate");
            }
        }

        /// <summary>
        /// Gets a value indicating whether error exists.
        /// </summary>
        public bool ErrorExists
        {
            get
            {
                return _errorExists;
            }

            set
            {
                // Set only by UpdateErrorStatus and Reset, so it is true only after a failure that
                // came with a non-blank message.
                if (value.Equals(_errorExists))
                {
                    return;
                }

                _errorExists = value;
                this.NotifyOfPropertyChange("ErrorExists");
            }
        }

        /// <summary>
        /// Gets a value indicating whether install in progress.
        /// </summary>
        public bool IsInProgress
        {
            get
            {
                return _isInProgress;
            }

            set
            {
                // Read by CanCloseAsync to decide whether to block closing, and by ProgressChanged
                // to decide whether updates move the bar or force it to complete.
                if (value.Equals(_isInProgress))
                {
                    return;
                }

                _isInProgress = value;
                this.NotifyOfPropertyChange("IsInProgress");
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// While a run is active, this always returns false, whatever the dialog answer. A
        /// confirmed answer only signals the run's token, and the screen stays open until the
        /// engines notice the token and HandleAsync completes. When idle, it returns true.
        /// </summary>
        public override async Task<bool> CanCloseAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (IsInProgress)
            {
                string message;
                // The warning depends on the running action. Any other value, including None,
                // throws from the close check instead of returning.
                switch (_installActionType)
                {
                    case InstallActionType.Install:
                        message = "Cancelling the install before completion may result in data loss!";
                        break;
                    case InstallActionType.Upgrade:
                        message = "Cancelling the upgrade before completion may result in data loss!";
                        break;
                    case InstallActionType.Uninstall:
                        message = "Cancelling the uninstall before completion may result in data loss!";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(
                            string.Format("No mapping for installation action type {0}", _installActionType));
                }

                var viewModel = new ConfirmCloseViewModel(_eventAggregator, message);

                // The window manager applies the properties of this dynamic settings object to the
                // dialog window, which makes the confirmation dialog a fixed size.
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = System.Windows.ResizeMode.NoResize;
                await _windowManager.ShowDialogAsync(viewModel, settings: settings);

                // Continue is read only after ShowDialogAsync completes, which is when the dialog
                // has been closed.
                var confirmed = viewModel.Continue;
                if (confirmed)
                {
                    // Cancellation is cooperative. It only takes effect where the engines check
                    // the token that HandleAsync created for the current run and passed down.
                    _cancellationTokenSourceForInstall.Cancel();
                }

                return false;
            }

            return true;
        }

        /// <summary>The ok.</summary>
        public async Task OK()
        {
            // Returns to the main tab, the same request HandleAsync publishes automatically after
            // a successful run.
            await _eventAggregator.PublishOnUIThreadAsync(new ChangeTabRequest(ShellViewTabType.Main));
        }

        /// <summary>
        /// The copy to clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            // Copies the message kept by UpdateErrorStatus; after Reset this is an empty string.
            ClipboardHelper.CopyToClipboard(_errorMessage);
        }

        /// <summary>
        /// The handle.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        public async Task HandleAsync(DoInstallationRequest message, CancellationToken cancellationToken)
        {
            // The view is made visible even if the request is rejected just below.
            IsVisible = true;

            // A request with no product or no components returns before Reset, so the previous
            // run's status, log and error stay on screen.
            if (message.Product == null || message.Components == null)
            {
                return;
            }

            Reset();

            // A new Progress<T> is made per request. It raises ProgressChanged through the
            // synchronization context current at construction, or the thread pool if there is
            // none; ProgressChanged still moves its work onto the UI thread itself.
            var progress = new Progress<UpdatedProgress>();
            // This is removed again in the finally block, so reports made after the run ends no
            // longer reach this view model.
            progress.ProgressChanged += ProgressChanged;
            var progressReporter = _progressReporterFactory(progress);

            // From here on, CanCloseAsync refuses to close; the action type and token source are
            // set just after, within the same synchronous stretch.
            IsInProgress = true;
            _installActionType = message.InstallActionType;
            _cancellationTokenSourceForInstall = new CancellationTokenSource();
            CancellationToken cancellationTokenForInstall = _cancellationTokenSourceForInstall.Token;

            // Every case either assigns result or throws, so it is always assigned when the code
            // after the finally block runs.
            ProcessResult result;
            try
            {
            // Install and upgrade also pass the InstallationType for their status texts; uninstall
            // does not take one.
            switch (message.InstallActionType)
            {
                case InstallActionType.Install:
                    result = await InstallAsync(
                        message.Product,
                        message.Components,
                        progressReporter,
                        message.InstallationType,
                        cancellationTokenForInstall);
                    break;
                case InstallActionType.Upgrade:
                    result = await UpgradeAsync(
                        message.Product,
                        message.Components,
                        progressReporter,
                        message.InstallationType,
                        cancellationTokenForInstall);
                    break;
                case InstallActionType.Uninstall:
                    result = await UninstallAsync(
                        message.Product,
                        message.Components,
                        progressReporter,
                        cancellationTokenForInstall);
                    break;
                default:
                    // Reached before any engine runs; the finally block below still clears
                    // IsInProgress so closing is not refused.
                    throw new NotSupportedException(
                        string.Format("{0} is not a valid installation type.", message.InstallActionType));
            }
            }
            finally
            {
            // Runs even if an engine throws, so closing is not blocked forever. The exception
            // still propagates, which skips the reload and tab messages below.
            IsInProgress = false;

            progress.ProgressChanged -= ProgressChanged;
            }

            // Published whether the run succeeded or failed.
            await _eventAggregator.PublishOnUIThreadAsync(new ProductReloadRequiredMessage(), cancellationToken);

            // Any result other than Success leaves the user on this screen with the failure status
            // and error set by the loop.
            if (result == ProcessResult.Success)
            {
                // On success the view switches straight to the main tab, so the final status and
                // log stay visible only after a failure.
                await _eventAggregator.PublishOnCurrentThreadAsync(
                    new ChangeTabRequest(ShellViewTabType.Main),
                    cancellationToken);
            }
            else
            {
                // After a failure, the bar is shown full and determinate rather than left part-way
                // or spinning; the status text and ErrorExists carry the failure.
                SetProgressToComplete();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The uninstall async.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        /// <param name="components">
        /// The components.
        /// </param>
        /// <param name="progressReporter">
        /// The progress reporter.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task<ProcessResult> UninstallAsync(
            ProductDescription product,
            IReadOnlyCollection<ComponentDescription> components,
            IProgressReporter progressReporter,
            CancellationToken cancellationTokenForInstall)
        {
            // Components are uninstalled one at a time in collection order. The first failure
            // stops the loop, and components already handled are not touched again here.
            StatusText = "Uninstall in progress...";

            foreach (var component in components)
            {
                // The engine is looked up by component name, so components of one product can be
                // handled by different engines.
                var installEngine = InstallEngineComponentMatcher.GetInstallEngine(_installEngines, component.Name);
                var installationInformation = new InstallationInformation(component, product);

                var result = await installEngine.UninstallAsync(
                    installationInformation,
                    progressReporter,
                    cancellationTokenForInstall);

                // The engine's own failed result is returned unchanged, so HandleAsync sees a
                // non-success result. Its message is kept for display and for copying.
                if (!result.IsSuccess)
                {
                    StatusText = "Uninstall Failed";
                    UpdateErrorStatus(result.ErrorMessage);
                    return result;
                }
            }

            StatusText = "Uninstall Complete";

            // Only the uninstall completion line includes a timestamp, taken from DateTime.Now in
            // local time.
            progressReporter.LogAndReport(
                string.Format("Finished {0} uninstall at {1}.", product.Name, DateTime.Now),
                "[InstallationViewModel][UninstallAsync]");

            return ProcessResult.Success;
        }

        /// <summary>
        /// The upgrade async.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        /// <param name="components">
        /// The components.
        /// </param>
        /// <param name="progressReporter">
        /// The progress reporter.
        /// </param>
        /// <param name="installationType">
        /// The installation Type.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task<ProcessResult> UpgradeAsync(
            ProductDescription product,
            IReadOnlyCollection<ComponentDescription> components,
            IProgressReporter progressReporter,
            InstallationType installationType,
            CancellationToken cancellationTokenForInstall)
        {
            // The InstallationType is formatted with the enum's ToString, so the status shows the
            // value's name followed by this text.
            StatusText = string.Format("{0} upgrade in progress...", installationType);

            foreach (var component in components)
            {
                var installEngine = InstallEngineComponentMatcher.GetInstallEngine(_installEngines, component.Name);
                var installationInformation = new InstallationInformation(component, product);

                // This is the same loop as install and uninstall, differing only in the engine
                // method called and the status texts.
                var result = await installEngine.UpgradeAsync(
                    installationInformation,
                    progressReporter,
                    cancellationTokenForInstall);

                if (!result.IsSuccess)
                {
                    StatusText = string.Format("{0} upgrade failed.", installationType);
                    UpdateErrorStatus(result.ErrorMessage);
                    return result;
                }
            }

            StatusText = string.Format("{0} upgrade complete", installationType);

            // The second argument is a tag naming the calling method, passed along with the log
            // message.
            progressReporter.LogAndReport(
                "Finished " + product.Name + " upgrade.",
                "[InstallationViewModel][UpgradeAsync]");

            return ProcessResult.Success;
        }

        /// <summary>
        /// The install async.
        /// </summary>
        /// <param name="product">
        /// The product.
        /// </param>
        /// <param name="components">
        /// The components.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task<ProcessResult> InstallAsync(
            ProductDescription product,
            IReadOnlyCollection<ComponentDescription> components,
            IProgressReporter progressReporter,
            InstallationType installationType,
            CancellationToken cancellationTokenForInstall)
        {
            StatusText = string.Format("{0} installation in progress...", installationType);
            // For example, with components A, B and C where B fails: A stays installed, C is never
            // attempted, and the status reads "<type> installation failed".
            foreach (var component in components)
            {
                var installEngine = InstallEngineComponentMatcher.GetInstallEngine(_installEngines, component.Name);
                var installationInformation = new InstallationInformation(component, product);
                var result = await installEngine.InstallAsync(
                    installationInformation,
                    progressReporter,
                    cancellationTokenForInstall);

                if (!result.IsSuccess)
                {
                    StatusText = string.Format("{0} installation failed", installationType);
                    UpdateErrorStatus(result.ErrorMessage);
                    return result;
                }
            }

            StatusText = string.Format("{0} installation complete", installationType);

            progressReporter.LogAndReport(
                "Finished " + product.Name + " installation.",
                "[InstallationViewModel][InstallAsync]");

            return ProcessResult.Success;
        }

        /// <summary>
        /// The progress changed.
        /// </summary>
        /// <param name="updatedProgress">
        /// The updated Progress.
        /// </param>
        private void ProgressChanged(object sender, UpdatedProgress updatedProgress)
        {
            Execute.BeginOnUIThread(() =>
            {
                // Every update is appended to the log, including ones handled after the run has
                // finished.
                this.ProgressInformation.Add(new LogEntry(updatedProgress.Section, updatedProgress.SectionIndex, updatedProgress.Message, updatedProgress.State)); 

                // IsInProgress is read when the queued action runs on the UI thread, not when the
                // report was made. So an update that lands after the finally block shows the bar
                // as complete.
                if (IsInProgress)
                {
                    // A null value gives 0 and turns on the indeterminate mode; for example, a
                    // value of 40 shows a determinate bar at 40.
                    this.ProgressValue = updatedProgress.ProgressValue.GetValueOrDefault();
                    this.IsIndeterminate = !updatedProgress.ProgressValue.HasValue;
                }
                else
                {
                    SetProgressToComplete();
                }
            });
        }

        /// <summary>
        /// The set progress to complete.
        /// </summary>
        private void SetProgressToComplete()
        {
            IsIndeterminate = false;
            // 100 is treated as the full bar here.
            ProgressValue = 100;
        }

        /// <summary>
        /// The reset.
        /// </summary>
        private void Reset()
        {
            // ProgressValue and IsIndeterminate are not reset, so they keep the previous run's
            // values until the first update of the new run arrives.
            StatusText = InstallationInProgress;
            IsInProgress = false;
            ErrorExists = false;
            _errorMessage = string.Empty;
            ProgressInformation.Clear();
        }

        /// <summary>
        /// The update error status.
        /// </summary>
        /// <param name="responseErrorMessage">
        /// The response error message.
        /// </param>
        private void UpdateErrorStatus(string responseErrorMessage)
        {
            _errorMessage = responseErrorMessage;
            // A null or whitespace message leaves ErrorExists false even though the run failed;
            // CopyToClipboard then copies that same value.
            ErrorExists = (!string.IsNullOrWhiteSpace(_errorMessage));
        }

        /// <summary>Dispose of any resources that were used by this class.</summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
