// Stands in for DevExpress.Xpf.Editors.ProcessNewValueEventArgs: the text a user typed into a
// lookup editor that matches none of its items; a handler that adds the value sets Handled.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class ProcessNewValueEventArgs : RoutedEventArgs
    {
        public ProcessNewValueEventArgs(string displayText)
        {
            DisplayText = displayText;
        }

        public string DisplayText { get; }
    }
}
