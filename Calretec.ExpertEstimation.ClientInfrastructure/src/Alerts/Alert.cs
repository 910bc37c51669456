/*
 * Shows alerts to the user and writes them to the Serilog log. Each public method publishes a
 * DisplayAlertClientMessage through the client event broker, then logs the same title and message
 * at a level that matches the severity. The broker is resolved from the container on first use and
 * then cached. Overloads that take validation results or exceptions first turn them into message
 * text and pass it to the plain string overload.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Serilog;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
public static class Alert
{
    private static IClientEventBroker? _clientEventBroker;

    public static IClientEventBroker ClientEventBroker
    {
        get
        {
            // Resolved on first access and kept in the static field, so later calls reuse the same
            // broker.
            _clientEventBroker ??= IoC.Container.Resolve<IClientEventBroker>();
            return _clientEventBroker;
        }
    }

    public static void OfInformation(string title, string message)
    {
        ClientEventBroker.PublishClientMessage(new DisplayAlertClientMessage(title, message, AlertSeverity.Information));
        LogAlertMessage(title, message, AlertSeverity.Information);
    }

    public static void OfWarning(string title, string message)
    {
        ClientEventBroker.PublishClientMessage(new DisplayAlertClientMessage(title, message, AlertSeverity.Warning));
        LogAlertMessage(title, message, AlertSeverity.Warning);
    }

    public static void OfSuccess(string title, string message)
    {
        ClientEventBroker.PublishClientMessage(new DisplayAlertClientMessage(title, message, AlertSeverity.Success));
        // The displayed alert keeps Success as its severity, but the log entry uses Information
        // because Serilog has no success level.
        LogAlertMessage(title, message, AlertSeverity.Information);
    }

    public static void OfError(string title, string message)
    {
        ClientEventBroker.PublishClientMessage(new DisplayAlertClientMessage(title, message, AlertSeverity.Error));
        LogAlertMessage(title, message, AlertSeverity.Error);
    }

    public static void OfError(string title, params ValidationResult[] validationResults)
    {
        // Error messages are separated by a blank line: results with the messages "A" and "B" give
        // "A", two newlines, then "B".
        OfError(title, string.Join($"{Environment.NewLine}{Environment.NewLine}", validationResults.Select(result => result.ErrorMessage)));
    }

    public static void OfError(string title, string message, Exception ex)
    {
        ClientEventBroker.PublishClientMessage(new DisplayAlertClientMessage(title, message, AlertSeverity.Error));
        LogAlertMessage(title, message, AlertSeverity.Error, ex);
    }

    public static void OfError(string title, Exception exception)
    {
        string errorMessage;

        // A fault that carries ExceptionDetail is unwrapped one more level: the message of its
        // detail's inner exception is shown when present, otherwise the fault's own message. Any
        // other exception shows its inner exception's message, falling back to the outer one.
        if (exception.InnerException is System.ServiceModel.FaultException<System.ServiceModel.ExceptionDetail> faultException)
        {
            errorMessage =faultException?.Detail?.InnerException?.Message ?? faultException.Message;
            OfError(title, errorMessage);
        }
        else
        {
            errorMessage = exception.InnerException?.Message ?? exception.Message;
            OfError(title, errorMessage);
        }

        // This entry also attaches the full exception, which the OfError(title, message) call
        // above does not.
        LogAlertMessage(title, errorMessage, AlertSeverity.Error, exception);
    }

    private static void LogAlertMessage(string title, string message, AlertSeverity severity, Exception? ex = null)
    {
        string logText = $"Alert Message: {Environment.NewLine}Severity:{severity} {Environment.NewLine}Title: {title} {Environment.NewLine}Message: {message}";

        switch (severity)
        {
            case AlertSeverity.Information:
                Log.Information(logText);
                break;
            case AlertSeverity.Success:
                Log.Information(logText);
                break;
            case AlertSeverity.Warning:
                Log.Warning(logText);
                break;
            case AlertSeverity.Error:
                if (ex == null)
                {
                    Log.Error(logText);
                }
                else
                {
                    Log.Error(ex, logText);
                }
                break;
            default:
                // A severity outside the four handled values throws here, after the alert message
                // has already been published.
                throw new ArgumentOutOfRangeException(nameof(severity), severity, null);
        }
    }
}
