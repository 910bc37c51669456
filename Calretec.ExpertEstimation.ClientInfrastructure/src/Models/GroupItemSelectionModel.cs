using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// A list of tickable entries shown as one group. DirtyChanged is raised each time the user
    /// ticks or unticks an entry; loading a new list raises nothing.
    /// </summary>
    public class GroupItemSelectionModel
    {
        public GroupItemSelectionModel()
        {
            Items = new BindableCollection<ItemSelectionModel>();
        }

        public event EventHandler DirtyChanged;

        public BindableCollection<ItemSelectionModel> Items { get; }

        public ISet<string> SelectedItemNames => new HashSet<string>(Items.Where(i => i.IsSelected).Select(i => i.Name));

        public IEnumerable<Guid> SelectedItemIds => Items.Where(i => i.IsSelected).Select(i => i.Id);

        public IReadOnlyCollection<ItemSelectionModel> GetSelectedItems() => Items.Where(i => i.IsSelected).ToArray();

        /// <summary>
        /// Replaces the entries; a null list leaves the group empty.
        /// </summary>
        public void Load(IEnumerable<ItemSelectionModel> items)
        {
            foreach (var item in Items)
            {
                item.PropertyChanged -= ItemPropertyChanged;
            }

            Items.Clear();
            foreach (var item in items ?? Enumerable.Empty<ItemSelectionModel>())
            {
                item.PropertyChanged += ItemPropertyChanged;
                Items.Add(item);
            }
        }

        /// <summary>
        /// An entry named <paramref name="name"/>, ticked only when the options came from a saved
        /// configuration that lists that name; otherwise it starts unticked.
        /// </summary>
        public static ItemSelectionModel CreateSelectionModel(bool loadedFromConfiguration, string name, string[] selectedNames)
        {
            return new ItemSelectionModel
            {
                Name = name,
                IsSelected = loadedFromConfiguration && selectedNames?.Contains(name) == true
            };
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ItemSelectionModel.IsSelected))
            {
                DirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
