using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The key combinations the application already uses (the actions' [Shortcut]s), so a new
    /// shortcut can be checked against them.
    /// </summary>
    public class KnownShortcutCombinations
    {
        private readonly HashSet<(ModifierKeys Modifiers, Key Key)> _combinations;

        public KnownShortcutCombinations(IEnumerable<IKeyboardShortcut> shortcuts)
        {
            _combinations = new HashSet<(ModifierKeys, Key)>((shortcuts ?? Enumerable.Empty<IKeyboardShortcut>()).Select(s => (s.Modifiers, s.Key)));
        }

        public int Count => _combinations.Count;

        public bool IsKnown(ModifierKeys modifiers, Key key) => _combinations.Contains((modifiers, key));
    }
}
