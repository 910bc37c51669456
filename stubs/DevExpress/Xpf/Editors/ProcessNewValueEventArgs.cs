// Stands in for DevExpress.Xpf.Editors.ProcessNewValueEventArgs: the text a user typed into a
// lookup editor that matches none of its items; a handler that adds the value sets Handled. With
// the delegate of LookUpEditBase.ProcessNewValue.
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

    public delegate void ProcessNewValueEventHandler(DependencyObject sender, ProcessNewValueEventArgs e);
}
