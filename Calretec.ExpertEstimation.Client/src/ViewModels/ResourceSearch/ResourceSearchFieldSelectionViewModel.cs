/*
 * Pairs one search field value with a check state and takes the display name from the field's
 * description once, at construction; the check state starts unchecked.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch
{
    /// <summary>
    /// One field the resource search can look in, shown as a check box named after the field's
    /// description.
    /// </summary>
    public class ResourceSearchFieldSelectionViewModel : PropertyChangedBaseEx, IResourceSearchField
    {
        public delegate ResourceSearchFieldSelectionViewModel Factory(ResourceSearchFields field);

        private bool _isChecked;

        public ResourceSearchFieldSelectionViewModel(ResourceSearchFields field)
        {
            Field = field;
            // The name is read once here and does not follow later changes.
            Name = field.GetDescription();
        }

        public ResourceSearchFields Field { get; }

        public string Name { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Setting the same value again returns early without raising a property change.
                if (_isChecked == value) return;
                _isChecked = value;
                NotifyOfPropertyChange();
            }
        }
    }
}
