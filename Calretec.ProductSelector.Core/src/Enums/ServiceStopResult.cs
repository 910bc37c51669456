/*
 * Outcomes of StopWindowsServiceAsync, each paired with an error message string.
 */
namespace Calretec.ProductSelector.Core.Enums;

public enum ServiceStopResult
{
    Success,
    NotFound,
    FailedToStop,
    Timeout
}
