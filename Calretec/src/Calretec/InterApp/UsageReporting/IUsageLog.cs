/*
 * Declares a sink that records an action taken within an application function.
 */
namespace Calretec.InterApp.UsageReporting
{
    public interface IUsageLog
    {
        void LogUsage(string appFunction, string action);
    }
}
