/*
 * Checks pasted codes against the names of a code set before they are pasted, and edits the given
 * list in place. Blank names are dropped. Clashing names are then renamed or dropped after a
 * Yes/No/Cancel question. The result is true only when codes remain to paste; false means there is
 * nothing to paste or the user cancelled. Names are compared ignoring case under the current
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Dtos.Codes;
using DevExpress.Xpf.Core;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Codes without a name are left out of a paste. When pasted names are already used in the
    /// code set (or twice in the paste), the user chooses: paste them under new names ("Name (2)"),
    /// leave them out, or cancel the paste.
    /// </summary>
    public class CodeConflictResolutionProcessor : ICodeConflictResolutionProcessor
    {
        private readonly ICodeProvider _codeProvider;

        public CodeConflictResolutionProcessor(ICodeProvider codeProvider)
        {
            _codeProvider = codeProvider;
        }

        public bool ResolveAnyConflicts(List<CodeDto> codes, Guid codeSetId, Guid parentCodeId)
        {
            if (codes == null)
            {
                return false;
            }

            // Removes names that are null, empty or white space from the caller's own list, before
            // any clash check.
            codes.RemoveAll(code => string.IsNullOrWhiteSpace(code.Name));

            var usedNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
            // When the code set is not found, only names repeated within the paste can clash.
            if (_codeProvider.TryGetCodeSet(codeSetId, out var codeSet) && codeSet != null)
            {
                usedNames.UnionWith(codeSet.Items.Select(code => code.Name).Where(name => !string.IsNullOrEmpty(name)));
            }

            var clashes = new List<CodeDto>();
            var namesInPaste = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
            foreach (var code in codes)
            {
                // The first pasted use of a name the set lacks is kept as is, and each later use
                // clashes. With "Wall" in the set and two pasted "Wall" codes, both clash.
                if (usedNames.Contains(code.Name) || !namesInPaste.Add(code.Name))
                {
                    clashes.Add(code);
                }
            }

            if (clashes.Any())
            {
                // The message lists at most ten distinct names, and Yes is the default button.
                var answer = DXMessageBox.Show(
                    $"{clashes.Count} pasted code name(s) are already used: {string.Join(", ", clashes.Select(c => c.Name).Distinct().Take(10))}.\n\n" +
                    "Yes: paste them under new names. No: leave them out. Cancel: cancel the paste.",
                    "Paste Codes", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);

                switch (answer)
                {
                    case MessageBoxResult.Yes:
                        // The names kept unchanged join the used set first, so a new name can
                        // never match a pasted code that keeps its own name.
                        usedNames.UnionWith(codes.Except(clashes).Select(code => code.Name));
                        foreach (var code in clashes)
                        {
                            code.Name = FreeName(code.Name, usedNames);
                            // Each new name is reserved at once, so the two clashing "Wall" codes
                            // become "Wall (2)" and "Wall (3)".
                            usedNames.Add(code.Name);
                        }
                        break;
                    case MessageBoxResult.No:
                        codes.RemoveAll(clashes.Contains);
                        break;
                    default:
                        return false;
                }
            }

            return codes.Any();
        }

        /// <summary>
        /// Counts up from 2 and returns the first "name (n)" not in the set. Matching follows the
        /// set's comparer, which here ignores case.
        /// </summary>
        private static string FreeName(string name, ISet<string> usedNames)
        {
            var number = 2;
            string candidate;
            do
            {
                candidate = $"{name} ({number++})";
            }
            while (usedNames.Contains(candidate));

            return candidate;
        }
    }
}
