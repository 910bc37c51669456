/*
 * Backs one level-code combo box. Its option list starts with a placeholder whose Id is null,
 * followed by clones of entries from a shared availableOptions list that have an Id and are not
 * already marked Selected there. Setting SelectedOptionId marks the matching clone and invokes the
 * onUpdate callback with this instance. Update rebuilds the list from the shared entries and
 * restores the previous choice if it is still offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ExportToCoins
{
    public sealed class LevelCodeSelectionViewModel : PropertyChangedBaseEx
    {
        /// <summary>
        /// The placeholder has a null Id, and Update removes only entries with an Id, so the
        /// placeholder always stays first.
        /// </summary>
        private readonly BindableCollectionEx<SelectableEntityViewModel> _options =
            new BindableCollectionEx<SelectableEntityViewModel>(true) {
                new SelectableEntityViewModel(null, "Select Cost Schedule User Defined Column")
            };

        private readonly IEnumerable<SelectableEntityViewModel> _availableOptions;

        private readonly Action<LevelCodeSelectionViewModel> _onUpdate;

        public LevelCodeSelectionViewModel(int level, IEnumerable<SelectableEntityViewModel> availableOptions, Action<LevelCodeSelectionViewModel> onUpdate)
        {
            _availableOptions = availableOptions;
            _onUpdate = onUpdate;
            Level = level;
            _options.AddRange(ValidOptions());
        }

        public string DisplayName => $"Level {Level} Code";

        public bool IsEnabled {
            get {
                // Level 1 is always enabled. Any other level becomes enabled once at least one
                // shared option is marked Selected.
                return Level == 1 || _availableOptions.Any(option => option.Selected);
            }
        }

        /// <summary>
        ///     Returns true if the ComboBox should be visible for this code level
        ///     NOTE: In this regard, the first level code will always evaluate to true
        /// </summary>
        public bool IsVisible {
            get {
                // Levels 1 to 5 always show. Level 6 and above, for example level 7, show only
                // while IsEnabled is true.
                return Level <= 5 || IsEnabled;
            }
        }

        public int Level { get; }

        public BindableCollectionEx<SelectableEntityViewModel> Options {
            get { return _options; }
        }

        public Guid? SelectedOptionId {
            get {
                // SingleOrDefault expects at most one Selected clone; the setter's ForEach keeps
                // it that way.
                return _options.SingleOrDefault(option => option.Selected)?.Id;
            }
            set {
                if (SelectedOptionId == value) return;

                // Exactly the clone with a matching non-null Id is selected. Passing null clears
                // every option, including the placeholder.
                _options.ForEach(option => option.Selected = option.Id.HasValue && option.Id == value);

                // The callback runs before this property's own notification, so the owner sees the
                // new selection first.
                _onUpdate(this);

                NotifyOfPropertyChange();
            }
        }

        public void Update()
        {
            // The current choice is captured first because the rebuild below discards the selected
            // clone.
            Guid? currentSelectionId = SelectedOptionId;

            _options.UpdateThenNotify(() => {
                                          _options.Remove(option => option.Id.HasValue);
                                          _options.AddRange(ValidOptions());

                                          // If the previous Id is no longer among the rebuilt
                                          // options, nothing is selected and SelectedOptionId
                                          // reads null.
                                          var selectedOption = _options.SingleOrDefault(option => option.Id.HasValue && option.Id == currentSelectionId);
                                          if (selectedOption != null)
                                          {
                                              selectedOption.Selected = true;
                                          }

                                          NotifyOfPropertyChange(() => IsEnabled);

                                          NotifyOfPropertyChange(() => IsVisible);

                                          NotifyOfPropertyChange(() => SelectedOptionId);
                                      });
        }

        private IEnumerable<SelectableEntityViewModel> ValidOptions()
        {
            // Cloning lets this level flag its own copies without touching the shared entries.
            // ToArray fixes the result at the time of the call.
            return _availableOptions.Where(option => option.Id.HasValue && !option.Selected)
                                    .Select(option => option.Clone())
                                    .ToArray();
        }
    }
}
