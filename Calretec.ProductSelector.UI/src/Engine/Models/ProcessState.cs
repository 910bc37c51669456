/*
 * Two outcomes; Success is the zero value, so any unset state reads as Success.
 */
namespace Calretec.ProductSelector.UI.Engine.Models
{
    public enum ProcessState
    {
        Success,

        Error
    }
}
