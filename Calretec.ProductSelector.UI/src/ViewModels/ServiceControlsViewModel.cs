/*
 * Drives the controls for the Windows service named "Expert Estimation Server": it reports the
 * service's status, starts and stops it, and registers it again when it is missing. Every action
 * ends in UpdateServiceStatus, the one place that sets ServerStatus and the three Can* flags the
 * view binds to. Start, stop and install first check for administrator rights. Without them, they
 * ask for the process to restart elevated and do nothing more. Each operation wraps its work in
 * the busy host's SetBusy/SetNotBusy calls. A ProductReloadRequiredMessage from the event
 * aggregator triggers a fresh status read.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Mvvm;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.UI.Interfaces;
using Calretec.ProductSelector.UI.Messages;

namespace Calretec.ProductSelector.UI.ViewModels
{
    /// <summary>
    /// Receives ProductReloadRequiredMessage because the ViewModelBase constructor subscribes each
    /// instance to the event aggregator.
    /// </summary>
    public sealed class ServiceControlsViewModel : ViewModelBase, IHandle<ProductReloadRequiredMessage>
    { 
        /// <summary>
        /// Used as the initial status and again when neither the service nor an installed server
        /// component can be found.
        /// </summary>
        private const string ServiceNotInstalled = "Service not installed";
        private readonly IWindowsServiceManager _windowsServiceManager;
        private readonly IHostABusy _busyHost;
        private readonly IUserAccessControl _userAccessControl;
        private readonly IMessageBoxService _messageBoxHelperService;
        private readonly IComponentLocator _componentLocator;
        private bool _canStartServer;
        private bool _canStopServer;
        private bool _canInstallService;
   
        public ICommand CheckServerStatusCommand { get; }
        public ICommand StartServerCommand { get; }
        public ICommand StopServerCommand { get; }
        public ICommand InstallServiceCommand { get; }

        private string _serviceStatus = ServiceNotInstalled;

        public ServiceControlsViewModel(IWindowsServiceManager windowsServiceManager,
            IHostABusy busyHost, IEventAggregator eventAggregator,
            IUserAccessControl userAccessControl, IMessageBoxService messageBoxHelperService, IComponentLocator componentLocator) : base(eventAggregator)
        {
            _windowsServiceManager = windowsServiceManager;
            _busyHost = busyHost;
            _userAccessControl = userAccessControl;
            _messageBoxHelperService = messageBoxHelperService;
            _componentLocator = componentLocator;
            CheckServerStatusCommand = new DelegateCommand<object>(_ => CheckServerStatus());
            StartServerCommand = new AsyncCommand(StartServerAsync);
            StopServerCommand = new AsyncCommand(StopServerAsync);
            InstallServiceCommand = new DelegateCommand<object>(InstallService );
            // Reads the service state once at construction, so the buttons are enabled or disabled
            // correctly before any command runs.
            UpdateServiceStatus();
        }

        public string ServerStatus
        {
            get => _serviceStatus;
            set
            {
                if (_serviceStatus == value) return;
                _serviceStatus = value;
                NotifyOfPropertyChange();
            }
        }

        public bool CanStartServer
        {
            get => _canStartServer;
            set
            {
                if (_canStartServer == value) return;
                _canStartServer = value;
                NotifyOfPropertyChange();
            }
        }

        public bool CanStopServer
        {
            get => _canStopServer;
            set
            {
                if (_canStopServer == value) return;
                _canStopServer = value;
                NotifyOfPropertyChange();
            }
        }

        public bool CanInstallService
        {
            get => _canInstallService;
            set
            {
                if (_canInstallService == value) return;
                _canInstallService = value;
                NotifyOfPropertyChange();
            }
        }

        public async Task StartServerAsync()
        {
            // Without administrator rights, the process is asked to restart elevated and nothing
            // is started in this instance.
            if (!_userAccessControl.IsUserAdministrator())
            {
                _userAccessControl.RestartProcessAndElevate();
                return;
            }
            _busyHost.SetBusy("Starting Server...");
            var result = await _windowsServiceManager.StartWindowsServiceAsync("Expert Estimation Server");
            // The busy state is cleared before the result is checked, so any error message box
            // appears after the busy indicator is gone.
            _busyHost.SetNotBusy();

            // On success only the status is refreshed; any other result shows Item2 as the error
            // text.
            if (result.Item1 == Core.Enums.ServiceStartResult.Success)
            {
                UpdateServiceStatus();
                return;
            }

            _messageBoxHelperService.Show(result.Item2, "Starting Server", MessageBoxButton.OK,
                MessageBoxImage.Hand);
        }

        private void UpdateServiceStatus()
        {
            // Cleared first so that install is offered only in the single branch below that sets
            // it back to true.
            CanInstallService = false;
            // A failed lookup is treated as the service not being registered.
            if (!_windowsServiceManager.TryGetWindowsServiceStatus("Expert Estimation Server",
                    out ServiceControllerStatus status))
            {
                CanStartServer = false;
                CanStopServer = false;

                // A non-null version means the server files are installed but the service is
                // missing, so reinstalling is offered; with no version there is nothing to
                // register.
                var version = _componentLocator.GetInstalledVersion("Expert Estimation", "Server");
                if (version != null)
                {
                    CanInstallService = true;
                    ServerStatus = "Service not found, click to reinstall.";
                }
                else
                {
                    ServerStatus = ServiceNotInstalled;
                }
                return;
            }
            // A default (zero) status is shown as Unknown, since ServiceControllerStatus has no
            // member with value zero. For example, Stopped shows "Stopped" with start enabled and
            // stop disabled, while Running gives the reverse.
            ServerStatus = status == default ? "Unknown" : status.ToString();
            // Start is allowed for any known status other than Running, including pending states
            // such as StartPending.
            CanStartServer = status != default && status != ServiceControllerStatus.Running;
            CanStopServer = status == ServiceControllerStatus.Running;
        }
        
        /// <summary>
        /// Follows the same steps as StartServerAsync, with the same elevation check, busy handling
        /// and error display, but calls stop and checks ServiceStopResult.
        /// </summary>
        public async Task StopServerAsync()
        {
            if (!_userAccessControl.IsUserAdministrator())
            {
                _userAccessControl.RestartProcessAndElevate();
                return;
            }

            _busyHost.SetBusy("Stopping Server...");
            var result = await _windowsServiceManager.StopWindowsServiceAsync("Expert Estimation Server");
            _busyHost.SetNotBusy();

            if (result.Item1 == Core.Enums.ServiceStopResult.Success)
            {
                UpdateServiceStatus();
                return;
            }

            _messageBoxHelperService.Show(result.Item2, "Stopping Server", MessageBoxButton.OK,
                MessageBoxImage.Hand);
        }

        /// <summary>
        /// Registers the service against the installed server component's executable, resolving its
        /// version first, then its install location, then the exe path.
        /// </summary>
        private void InstallService(object obj)
        {
            if (!_userAccessControl.IsUserAdministrator())
            {
                _userAccessControl.RestartProcessAndElevate();
                return;
            }

            _busyHost.SetBusy("Installing Service");
            try
            {
                var version = _componentLocator.GetInstalledVersion("Expert Estimation", "Server");
                // With no installed version there is nothing to register; the finally block still
                // clears the busy state.
                if (version == null) return;
                var location = _componentLocator.GetPath("Expert Estimation", "Server", version);
                var serverPath = ServerInstallEngine.GetServerExePath(location);
                var result = _windowsServiceManager.CreateService("Expert Estimation Server", serverPath);

                // A failed creation becomes an exception, so UpdateServiceStatus is skipped and
                // the flags keep their previous values, while finally still clears the busy state.
                if (!result.IsSuccess) throw new InvalidOperationException(result.ErrorMessage);

                UpdateServiceStatus();
            }
            finally
            {
                _busyHost.SetNotBusy();
            }
        }

        public void CheckServerStatus()
        {
            _busyHost.SetBusy("Checking Server Status");
            try
            {
                // Interim text that UpdateServiceStatus immediately replaces with the real state
                // or a not-found message.
                ServerStatus = "Checking Server Status";
                UpdateServiceStatus();
            }
            finally
            {
                _busyHost.SetNotBusy();
            }
        }

        public Task HandleAsync(ProductReloadRequiredMessage message, CancellationToken cancellationToken)
        {
            // Refreshes the status synchronously and returns an already completed task, since
            // there is nothing to await.
            UpdateServiceStatus();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Factory signature that takes only the busy host, so whatever implements it must supply
        /// the other constructor arguments itself.
        /// </summary>
        public delegate ServiceControlsViewModel Factory(IHostABusy busyHost);
    }
}
