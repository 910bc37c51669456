/*
 * Drives the upgrade screen. Activation clears the previous run and publishes an
 * UpgradeInformationRequest. The matching response starts the upgrade engine on a background task
 * and streams its progress reports into the bound properties. On completion it returns to the UI
 * thread, records success or failure, and publishes ProductReloadRequiredMessage. While the engine
 * runs, IsInProgress makes CanClose ask for confirmation. Afterwards OK either launches the
 * requested component and asks the application to close, or navigates back to the product
 * selector.
 */
using Caliburn.Micro;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Messages;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Engine;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Engine.Utilities;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class UpgradeViewModel : Screen, IHandle<UpgradeInformationResponse>
    {
        private const string UpgradeInProgress = "Upgrade in progress...";
        private readonly IEventAggregator _eventAggregator;
        private readonly IUpgradeEngine _upgradeEngine;
        private readonly IComponentLocator _componentLocator;
        private readonly IWindowManager _windowManager;
        private readonly Calretec.ProductSelector.InstallerContracts.ILog _logger;
        /// <summary>
        /// Copied from the response in Handle and read later by OK to decide whether to launch, and
        /// what.
        /// </summary>
        private bool _launchImmediately;
        private string _productName;
        private string _launchableComponentName;
        private bool _isInProgress;
        private bool _errorExists;
        /// <summary>
        /// Holds the failure text that is shown in ProgressInformation and copied by
        /// CopyToClipboard; Reset empties it.
        /// </summary>
        private string _errorMessage;
        private int _progressValue;
        private bool _isIndeterminate;
        private string _statusText;

        /// <summary>
        /// Log lines shown on screen, appended in arrival order from progress reports and errors,
        /// and cleared on each activation.
        /// </summary>
        public BindableCollection<string> ProgressInformation { get; } = new BindableCollection<string>();

        public UpgradeViewModel(IEventAggregator eventAggregator, IUpgradeEngine upgradeEngine,
            IComponentLocator componentLocator, IWindowManager windowManager, Calretec.ProductSelector.InstallerContracts.ILog logger)
        {
            _eventAggregator = eventAggregator;
            _upgradeEngine = upgradeEngine;
            _componentLocator = componentLocator;
            _windowManager = windowManager;
            _logger = logger;
            _statusText = UpgradeInProgress;
        }

        /// <summary>
        /// This setter and the ones after it return early on an unchanged value, so bindings are
        /// notified only of real changes.
        /// </summary>
        public string StatusText
        {
            get => _statusText;
            set
            {
                if (value == _statusText)
                {
                    return;
                }

                _statusText = value;
                NotifyOfPropertyChange(() => StatusText);
            }
        }

        public int ProgressValue
        {
            get => _progressValue;
            set
            {
                if (value == _progressValue)
                {
                    return;
                }

                _progressValue = value;
                NotifyOfPropertyChange(() => ProgressValue);
            }
        }

        public bool IsIndeterminate
        {
            get => _isIndeterminate;

            set
            {
                if (_isIndeterminate == value)
                {
                    return;
                }

                _isIndeterminate = value;
                NotifyOfPropertyChange(() => IsIndeterminate);
            }
        }

        public bool ErrorExists
        {
            get => _errorExists;

            set
            {
                if (value.Equals(_errorExists))
                {
                    return;
                }

                _errorExists = value;
                NotifyOfPropertyChange(() => ErrorExists);
            }
        }

        public bool IsInProgress
        {
            get => _isInProgress;

            set
            {
                if (value.Equals(_isInProgress))
                {
                    return;
                }

                _isInProgress = value;
                NotifyOfPropertyChange(() => IsInProgress);
            }
        }

        /// <summary>
        /// Reset runs before the request is published, so state set while handling the response is
        /// never wiped by the reset.
        /// </summary>
        protected override void OnActivate()
        {
            Reset();
            _eventAggregator.Publish(new UpgradeInformationRequest());
        }

        /// <summary>
        /// Closes at once when idle. While an upgrade runs it shows a modal ConfirmCloseViewModel,
        /// where a null dialog result counts as no, and a confirmed close is logged as an error.
        /// </summary>
        public override void CanClose(System.Action<bool> callback)
        {
            if (!IsInProgress)
            {
                callback(true);
                return;
            }

            var shouldCloseViewModel = new ConfirmCloseViewModel();
            var innerCallback = _windowManager.ShowDialog(shouldCloseViewModel) ?? false;
            if (innerCallback)
            {
                _logger.Error("User closed upgrade whilst in progress!!!");
            }
            callback(innerCallback);
        }

        /// <summary>
        /// With launch-immediately set, a blank launch location keeps the screen open and shows the
        /// error instead of closing the application.
        /// </summary>
        public void OK()
        {
            if (_launchImmediately)
            {
                var launchLocation = _componentLocator.GetLaunchLocation(_productName, _launchableComponentName);

                if (!string.IsNullOrWhiteSpace(launchLocation))
                {
                    Process.Start(launchLocation);
                    _eventAggregator.Publish(new ApplicationCloseRequest());
                }
                else
                {
                    ErrorExists = true;
                    _errorMessage =
                        $"Failed to locate executable for component {_launchableComponentName} of product {_productName}";
                    ProgressInformation.Add(_errorMessage);
                }
            }
            else
            {
                // Otherwise the user is sent back to the product selector.
                _eventAggregator.Publish(new ViewRequest
                {
                    ViewModelType = typeof(ProductSelectorViewModel)
                });
            }
        }

        public void CopyToClipboard()
        {
            // Clipboard.SetText can throw while another process holds the clipboard, so up to ten
            // attempts are made 10 ms apart. A success breaks out before the sleep, and after ten
            // failures nothing is copied and no error is raised.
            for (var i = 0; i < 10; i++)
            {
                try
                {
                    System.Windows.Clipboard.SetText(_errorMessage);
                    break;
                }
                catch
                {
                    // try multiple times
                }

                Thread.Sleep(10);
            }
        }

        public void Handle(UpgradeInformationResponse message)
        {
            // Rejects an empty component list before any state changes, so the screen stays idle.
            if (!message.UpgradeInformation.Components.Any())
            {
                throw new System.InvalidOperationException("At least one component must be supplied to upgrade.");
            }

            _launchImmediately = message.LaunchImmediately;
            _launchableComponentName = message.LaunchableComponentName;
            _productName = message.Product.Name;

            // ProgressChanged marshals itself to the UI thread, so it does not matter which
            // context this Progress posts its reports to.
            var progress = new System.Progress<UpdatedProgress>();
            progress.ProgressChanged += ProgressChanged;

            // Set before the task starts, so closing the window during the upgrade prompts for
            // confirmation.
            IsInProgress = true;
            // Captured by the task lambda; it stays null if Upgrade throws before returning.
            ProcessResult result = null;
                            
                // The task is not awaited, so Handle returns immediately. The continuation has no
                // options and therefore runs whether the upgrade succeeded, failed or threw.
                System.Threading.Tasks.Task.Run(async () => { result = await _upgradeEngine.Upgrade(message.UpgradeInformation, progress, message.Product); })
                                           .ContinueWith(
                                               task =>
                                                   {
                                                       Execute.OnUIThread(() =>
                                                                              {
                                                                                  // A null result or an Error state both count as
                                                                                  // failure. The message comes from the result when
                                                                                  // there is one, else from the task's base exception,
                                                                                  // else it is empty. The exception is logged only
                                                                                  // when the task faulted.
                                                                                  if (result == null || result.State == ProcessState.Error)
                                                                                  {
                                                                                      ErrorExists = true;
                                                                                      _errorMessage = result != null
                                                                                                          ? result.ErrorMessage
                                                                                                          : task.Exception?.GetBaseException().Message ?? string.Empty;
                                                                                      if (task.IsFaulted)
                                                                                      {
                                                                                          _logger.Error(task.Exception.GetBaseException().ToString());
                                                                                      }
                                                                                      ProgressInformation.Add(_errorMessage);
                                                                                  }
                                                                                  else
                                                                                  {
                                                                                      ErrorExists = false;
                                                                                  }

                                                                                  // Cleared after the outcome is recorded, so the
                                                                                  // status text reflects ErrorExists and the window
                                                                                  // can close without prompting.
                                                                                  IsInProgress = false;
                                                                                  StatusText = ErrorExists
                                                                                                   ? "Upgrade Failed"
                                                                                                   : "Upgrade Complete";
                                                                                  // Detaching stops any late reports from this
                                                                                  // Progress from reaching the screen after
                                                                                  // completion.
                                                                                  progress.ProgressChanged -= ProgressChanged;
                                                                                  // Published on success and failure alike.
                                                                                  _eventAggregator.Publish(
                                                                                      new ProductReloadRequiredMessage());
                                                                              });
                                                   });
        }

        private void ProgressChanged(object sender, UpdatedProgress updatedProgress)
        {
            Execute.OnUIThread(() =>
                                       {
                                           ProgressInformation.Add(updatedProgress.ProgressInformation);
                                           
                                           // int.MinValue means indeterminate and leaves
                                           // ProgressValue untouched. Null sets the value to 0 and
                                           // also switches to indeterminate. Any other value, such
                                           // as 40, sets ProgressValue to 40 and clears
                                           // IsIndeterminate.
                                           if (updatedProgress.ProgressValue == int.MinValue)
                                           {
                                               IsIndeterminate = true;
                                           }
                                           else
                                           {
                                               ProgressValue = updatedProgress.ProgressValue ?? 0;
                                               IsIndeterminate = updatedProgress.ProgressValue.HasValue == false;
                                           }
                                       });
        }

        /// <summary>
        /// Leaves ProgressValue, IsIndeterminate and the launch fields as the previous run set
        /// them; Handle overwrites the launch fields.
        /// </summary>
        private void Reset()
        {
            StatusText = UpgradeInProgress;
            IsInProgress = false;
            ErrorExists = false;
            _errorMessage = string.Empty;
            ProgressInformation.Clear();
        }
    }
}
