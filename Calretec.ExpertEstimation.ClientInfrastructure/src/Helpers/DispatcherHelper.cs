using System;
using Caliburn.Micro;
using Serilog;
using System.Windows;
using System.Windows.Threading;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public static class DispatcherHelper
{
    /// <summary>
    /// Raises the notice later on the UI thread at Render priority, so it can be called from any
    /// thread. It returns before any handler runs. With no application dispatcher nothing is
    /// raised. Without a field name every property is announced as changed.
    /// </summary>
    public static void NotifyOfPropertyChange(INotifyPropertyChangedEx element, string field = null)
    {
        if (element == null)
        {
            return;
        }

        if (Application.Current?.Dispatcher == null)
        {
            Log.Information("Application does not have a current dispatcher.");
            return;
        }

        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
        {
            element.NotifyOfPropertyChange(field);
        }));
    }

    public static void MultipleNotifyOfPropertyChange(INotifyPropertyChangedEx element, string[] fields)
    {
        if (element == null)
        {
            return;
        }

        var dispatcher = Application.Current?.Dispatcher;
        if (dispatcher == null)
        {
            Log.Information("Application does not have a current dispatcher.");
            return;
        }

        // The fields array is read when the action runs, not when it is queued.
        dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
        {
            foreach (var field in fields)
            {
                element.NotifyOfPropertyChange(field);
            }
        }));
    }
}
