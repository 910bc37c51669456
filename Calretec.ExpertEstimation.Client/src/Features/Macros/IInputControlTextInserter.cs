/*
 * Pairs a check of whether an input element type is supported with the insertion of text into that
 * element.
 */
using System.Windows;

namespace Calretec.ExpertEstimation.Client.Features.Macros
{
    public interface IInputControlTextInserter
    {
        bool CanHandleInputType(IInputElement element);
        void InsertTextIntoElement(IInputElement element, string text);
    }
}
