using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeLookup
{
    /// <summary>
    /// The codes of one code set a code is picked from, in the code set's order (root first when
    /// it is included).
    /// </summary>
    public class CodeLookupViewModel : PropertyChangedBaseEx
    {
        public delegate CodeLookupViewModel Factory(Guid codeSetId, bool includeRootCode);

        private readonly ICodeProvider _codeProvider;
        private readonly bool _includeRootCode;
        private CodeLookupItemViewModel _selectedItem;

        public CodeLookupViewModel(ICodeProvider codeProvider, Guid codeSetId, bool includeRootCode)
        {
            _codeProvider = codeProvider;
            CodeSetId = codeSetId;
            _includeRootCode = includeRootCode;
            Refresh();
        }

        public Guid CodeSetId { get; }

        public BindableCollectionEx<CodeLookupItemViewModel> Items { get; } = new BindableCollectionEx<CodeLookupItemViewModel>();

        public CodeLookupItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Reads the code set's codes again; the selection is kept when its code is still there.
        /// An unknown code set gives an empty list.
        /// </summary>
        public void Refresh()
        {
            var selectedId = SelectedItem?.Id;
            var items = _codeProvider.TryGetCodeSet(CodeSetId, out var codeSet) && codeSet != null
                ? codeSet.Items.Where(c => c != null && (_includeRootCode || c.CodeType != CodeType.Root))
                    .Select(c => new CodeLookupItemViewModel(c)).ToArray()
                : Array.Empty<CodeLookupItemViewModel>();

            Items.Clear();
            Items.AddRange(items);
            SelectedItem = items.FirstOrDefault(i => i.Id == selectedId);
        }
    }
}
