// Stands in for the WPF side of Caliburn.Micro's Execute: the UI thread is the WPF dispatcher the
// bootstrapper was initialized on.
using System;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    internal sealed class DispatcherUiThread : IUiThread
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherUiThread(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
        }

        public bool CheckAccess() => _dispatcher.CheckAccess();

        public void Invoke(Action action) => _dispatcher.Invoke(action);

        public void BeginInvoke(Action action) => _dispatcher.BeginInvoke(action);
    }
}
