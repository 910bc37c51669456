// Stand-ins for WPF PresentationCore's key bindings (absent under Mono): an element's InputBindings
// keeps the bindings added to it, each a command with its key and modifiers. No key is read: the
// input bindings are matched to key presses only by WPF.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Input
{
    public class InputBinding
    {
        public ICommand Command { get; set; }
    }

    public class KeyBinding : InputBinding
    {
        public KeyBinding(ICommand command, Key key, ModifierKeys modifiers)
        {
            Command = command;
            Key = key;
            Modifiers = modifiers;
        }

        public Key Key { get; set; }

        public ModifierKeys Modifiers { get; set; }
    }

    public sealed class InputBindingCollection : IEnumerable
    {
        private readonly List<InputBinding> _bindings = new List<InputBinding>();

        public int Add(InputBinding inputBinding)
        {
            _bindings.Add(inputBinding);
            return _bindings.Count - 1;
        }

        public void Remove(InputBinding inputBinding) => _bindings.Remove(inputBinding);

        public IEnumerator GetEnumerator() => _bindings.GetEnumerator();
    }
}
