/*
 * Outcome of an install, upgrade, backup or uninstall step: a state, plus an error message on
 * failure.
 */
namespace Calretec.ProductSelector.UI.Engine.Models
{
    public class ProcessResult
    {
        public ProcessState State { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Use this for failures; State is Error, and ErrorMessage holds the text given.
        /// </summary>
        public static ProcessResult Error(string errorMessage)
        {
            return new ProcessResult
            {
                State = ProcessState.Error,
                ErrorMessage = errorMessage
            };
        }

        /// <summary>
        /// ErrorMessage stays null. A bare new ProcessResult() also reads as Success, since Success
        /// is ProcessState's zero value.
        /// </summary>
        public static ProcessResult Success()
        {
            return new ProcessResult
            {
                State = ProcessState.Success
            };
        }
    }
}
