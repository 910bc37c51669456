/*
 * View model for one displayed alert that can close itself on a timer. BeginDelayedClose waits
 * five seconds, sets HasElapsed on the UI thread, and one second later raises AlertElapsed.
 * Dispose only sets a flag that each delayed step checks, so a disposed alert skips the steps that
 * remain.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using PropertyChanged;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Alerts;

public class AlertModel : PropertyChangedBaseEx, IDisposable
{
    private bool _hasElapsed;
    private bool _disposed;

    public event EventHandler<EventArgs>? AlertElapsed;

    public AlertModel(string title, string message, AlertSeverity severity)
    {
        Title = title;
        Message = message;
        Severity = severity;
        DateCreated = DateTimeOffset.Now;
    }

    public string Title { get; private set; }

    public string Message { get; private set; }

    public AlertSeverity Severity { get; private set; }

    public DateTimeOffset DateCreated { get; private set; }

    public void BeginDelayedClose() => Task.Delay(5000).ContinueWith(_ =>
    {
        if (!_disposed)
        {
            CloseAlert();
        }
    });

    private void CloseAlert()
    {
        Execute.OnUIThread(() =>
        {
            // Marshalled to the UI thread because the setter raises a property change notification
            // for bound views.
            HasElapsed = true;
        });
        Task.Delay(1000).ContinueWith(_ =>
        {
            if (!_disposed)
            {
                // Raised one second after HasElapsed is set, and only if the alert was not
                // disposed during that second.
                OnAlertElapsed();
            }
        });
    }

    private void OnAlertElapsed()
    {
        AlertElapsed?.Invoke(this, EventArgs.Empty);
    }

    public bool HasElapsed
    {
        get
        {
            // Lies vor Set, kann aber zu Fehlern im CrossThreadAccess führen, wenn aus einem anderem Thread auf die Property zugegriffen wird.
            return _hasElapsed;
        }

        set
        {
            _hasElapsed = value;
            // Lies nach set, kann aber INPC auf dem falschem Thread auslösen
            NotifyOfPropertyChange(() => HasElapsed);
        }
        
    }

    public void Dispose()
    {
        // The pending delays are not cancelled; they still run, but they see the flag and do
        // nothing.
        _disposed = true;
    }
}
