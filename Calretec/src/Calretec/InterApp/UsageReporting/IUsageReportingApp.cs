/*
 * Declares the usage-reporting surface an app exposes: an opt-in choice that may be unset, an
 * anonymous identifier and error logging.
 */
using System;

namespace Calretec.InterApp.UsageReporting
{
    public interface IUsageReportingApp
    {
        bool? OptInToUsageReporting { get; }
        string AnonymousUserIdentifier { get; }
        void LogError(string message, Exception exception);
    }
}
