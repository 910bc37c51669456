/*
 * Bridges Caliburn.Micro to the Autofac container built before the application starts, and picks
 * the first root view from the stored licence key and the parsed command line. Service lookups,
 * collection lookups and property injection all go through that one container. Errors from the
 * dispatcher, from coroutine results and from the App's domain handler all end in ShowErrorReport,
 * which logs them and shows a modal report.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Autofac;
using Serilog;
using Caliburn.Micro;
using IoC = Calretec.ProductSelector.UI.Infrastructure.IoC;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Views;
using VMs = Calretec.ProductSelector.UI.ViewModels;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Validation;
using Calretec.ProductSelector.Core.Models;

namespace Calretec.ProductSelector.UI
{
    public sealed class AppBootstrapper : BootstrapperBase
    {
        private readonly IContainer _container;
           
        public AppBootstrapper() : base(true)
        {
            Initialize();
            // Initialize runs first; the container itself must already exist on IoC.Container,
            // otherwise construction fails here.
            _container = IoC.Container ?? throw new InvalidOperationException("IoC Container was null");
        }

        protected override object GetInstance(Type service, string key)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                return _container.ResolveNamed(key, service);
            }
            return _container.Resolve(service);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            // Asking Autofac for IEnumerable<T> returns every registration of T; for a service
            // IFoo this resolves IEnumerable<IFoo>.
            return (IEnumerable<object>) _container.Resolve(
                typeof(IEnumerable<>).MakeGenericType(service));
        }

        protected override void BuildUp(object instance)
        {
            SubscribeToCoroutineErrors(instance);
            _container.InjectProperties(instance);
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // ensure we load the user preferences at the earliest point
            var userPreferenceStore = _container.Resolve<IUserPreferenceStore>();

            // We need a configured Product Engine first.
            var engine = _container.Resolve<IApplicationConfiguration>();
            engine.Initialise();
            
            base.OnStartup(sender, e);

            var preferences = userPreferenceStore.GetLicenceModel();

            // An empty or badly formed key goes straight to licence entry, whatever the command
            // line asked for, and the online check is not attempted.
            if (string.IsNullOrEmpty(preferences.LicenceKey) || !ValidateLicenseKeyFormat(preferences.LicenceKey))
            {
                DisplayRootViewForAsync<VMs.LicenceKeyNewViewModel>();
                return;
            }

            // A null ParsedStartupArgs counts as no launch request and opens the shell; only the
            // launch path runs the online key check.
            if (StartupArgs.ParsedStartupArgs?.ShouldLaunchProduct() == true)
            {
                if (ValidateLicenseKey(preferences.LicenceKey!))
                {
                    DisplayRootViewForAsync<VMs.ProductLauncherViewModel>();
                }
                else
                {
                    DisplayRootViewForAsync<VMs.ProductLauncherInvalidLicenceKeyViewModel>();
                }
            }
            else
            {
                DisplayRootViewForAsync<VMs.ShellViewModel>();
            }
        }

        private bool ValidateLicenseKey(string licenceKey)
        {
            var licenceKeyValidator = _container.Resolve<ILicenceKeyValidator>();
            // Task.Run moves the await onto the thread pool so its continuation does not need the
            // UI thread, which is blocked here until validation finishes; an exception thrown by
            // the validator surfaces from GetResult.
            var (result, _) = Task.Run(async () => await licenceKeyValidator.ValidateAsync(licenceKey))
                .GetAwaiter()
                .GetResult();

            // Only a key the extranet accepts counts as valid for launching.
            if (result is LicenceValidationResult.Valid)
            {
                return true;
            }

            return false;
        }

        private bool ValidateLicenseKeyFormat(string licenceKey)
        {
            var licenceKeyValidator = _container.Resolve<ILicenceKeyValidator>();
            var (result, _) = licenceKeyValidator.ValidateKeyFormat(licenceKey);

            return result;
        }

        protected override void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ShowErrorReport(e.Exception);
            // Marking the exception handled keeps the application running after the report dialog
            // closes.
            e.Handled = true;
        }
        #region Helpers

        private static void SubscribeToCoroutineErrors(object instance)
        {
            if (instance is not IResult result) return;
            result.Completed += (_, e) =>
            {
                // Only failed results are reported; cancelled and successful results are ignored.
                if(e.Error != null && !e.WasCancelled)
                {
                    ShowErrorReport(e.Error);
                }
            };
        }

        public static void ShowErrorReport(Exception ex)
        {
            Log.Error(ex, "[AppBootstrapper][DisplayErrorReport] - Unhandled Application Error");
            var errorView = new ErrorReportView($"Error: {ex.Message}", ex);
            errorView.ShowDialog();
        }
        #endregion
    }
}
