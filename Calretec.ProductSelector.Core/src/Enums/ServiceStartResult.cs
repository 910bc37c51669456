/*
 * Outcomes of StartWindowsServiceAsync, each paired with an error message string.
 */
namespace Calretec.ProductSelector.Core.Enums;

public enum ServiceStartResult
{
    Success,
    NotFound,
    FailedToStart,
    Timeout
}
