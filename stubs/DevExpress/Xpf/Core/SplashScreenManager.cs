// Stands in for DevExpress.Xpf.Core.SplashScreenManager: ShowOnStartup shows the splash window made
// by the factory and closes it as soon as any other window of the process has loaded.
using System;
using System.Windows;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Core
{
    public sealed class SplashScreenManager
    {
        private readonly Func<Window> _createSplashScreen;
        private Window _splashScreen;

        private SplashScreenManager(Func<Window> createSplashScreen, DXSplashScreenViewModel viewModel)
        {
            _createSplashScreen = createSplashScreen ?? throw new ArgumentNullException(nameof(createSplashScreen));
            ViewModel = viewModel ?? new DXSplashScreenViewModel();
        }

        public DXSplashScreenViewModel ViewModel { get; }

        public static SplashScreenManager Create(Func<Window> createSplashScreen, DXSplashScreenViewModel viewModel = null)
        {
            return new SplashScreenManager(createSplashScreen, viewModel);
        }

        public void ShowOnStartup()
        {
            _splashScreen = _createSplashScreen();
            _splashScreen.DataContext = _splashScreen.DataContext ?? ViewModel;
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnWindowLoaded));
            _splashScreen.Show();
        }

        /// <summary>
        /// Shows the splash window; afterInitialization only says when in the start-up it is
        /// shown, which this stand-in does not tell apart.
        /// </summary>
        public void ShowOnStartup(bool afterInitialization) => ShowOnStartup();

        public void Close()
        {
            var splashScreen = _splashScreen;
            _splashScreen = null;
            splashScreen?.Close();
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (_splashScreen != null && !ReferenceEquals(sender, _splashScreen))
            {
                Close();
            }
        }
    }
}
