using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeSets
{
    /// <summary>
    /// One row of the code sets grid. An edit of its name, description or reference is handed to
    /// the save callback of the screen; the model takes the new value only when the save succeeds.
    /// </summary>
    public class CodeSetItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        private readonly Func<CodeSetItemViewModel, string, string, bool> _save;

        public CodeSetItemViewModel(CodeSetDataModel model, Func<CodeSetItemViewModel, string, string, bool> save)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            _save = save;
        }

        public CodeSetDataModel Model { get; }

        public Guid Id => Model.Id;

        public string Name
        {
            get => Model.Name;
            set => Update(nameof(Name), value, v => Model.Name = v);
        }

        public string Description
        {
            get => Model.Description;
            set => Update(nameof(Description), value, v => Model.Description = v);
        }

        public string Reference
        {
            get => Model.Reference;
            set => Update(nameof(Reference), value, v => Model.Reference = v);
        }

        /// <summary>
        /// The set's own codes: neither its root nor its Misallocation code.
        /// </summary>
        public int CodeCount => Model.Items is { } items ? System.Linq.Enumerable.Count(items, c => c != Model.RootCode && c.CodeType != CodeType.Misallocation) : 0;

        private void Update(string propertyName, string value, Action<string> apply)
        {
            if (_save == null || _save(this, propertyName, value))
            {
                apply(value);
            }

            NotifyOfPropertyChange(propertyName);
        }
    }
}
