/*
 * A macro that holds text, read through AssignedText and changed through SetText.
 */
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.Features.Macros
{
    public interface IAmATextInsertMacro : IAmAMacro, ICommand
    {
        string AssignedText { get; }
        void SetText(string text);
    }
}
