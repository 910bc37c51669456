// Stands in for Caliburn.Micro's BootstrapperBase: started once (Initialize), it makes the WPF dispatcher
// the UI thread for Execute, takes the assemblies to look for views in (SelectAssemblies), hands the
// container hooks (GetInstance, GetAllInstances, BuildUp) to the framework, runs Configure and, when made
// for the application, follows its Startup, Exit and DispatcherUnhandledException events.
// DisplayRootViewFor shows a view model (resolved through GetInstance) in a window through the IWindowManager
// that GetInstance gives (or a plain WindowManager).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        private readonly bool _useApplication;
        private bool _isInitialized;

        protected BootstrapperBase(bool useApplication = true)
        {
            _useApplication = useApplication;
        }

        /// <summary>The application this bootstrapper follows (null when made without one).</summary>
        protected Application Application { get; set; }

        public void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;
            Execute.SetUiThread(new DispatcherUiThread(Dispatcher.CurrentDispatcher));

            if (_useApplication && Application.Current != null)
            {
                Application = Application.Current;
                Application.Startup += OnStartup;
                Application.Exit += OnExit;
                Application.DispatcherUnhandledException += OnUnhandledException;
            }

            AssemblySource.Add(SelectAssemblies());
            Services.GetInstance = GetInstance;
            Services.GetAllInstances = GetAllInstances;
            Services.BuildUp = BuildUp;
            Configure();
        }

        protected virtual void Configure()
        {
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { Assembly.GetEntryAssembly(), GetType().Assembly }.Where(a => a != null).Distinct();
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected virtual void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        protected void DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            var model = GetInstance(typeof(TViewModel), null);
            WindowManagerToUse().ShowWindow(model, null, settings);
        }

        protected Task DisplayRootViewForAsync<TViewModel>(IDictionary<string, object> settings = null)
        {
            var model = GetInstance(typeof(TViewModel), null);
            return WindowManagerToUse().ShowWindowAsync(model, null, settings);
        }

        private IWindowManager WindowManagerToUse()
        {
            IWindowManager registered = null;
            try
            {
                registered = GetInstance(typeof(IWindowManager), null) as IWindowManager;
            }
            catch (Exception)
            {
                // No window manager registered: the plain one below.
            }

            return registered ?? new WindowManager();
        }
    }
}
