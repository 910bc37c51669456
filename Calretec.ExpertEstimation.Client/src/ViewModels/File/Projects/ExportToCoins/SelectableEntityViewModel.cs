/*
 * An entity Id and description with a Selected flag that raises change notification. Clone gives a
 * separate copy whose flag can change on its own.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ExportToCoins
{
    public sealed class SelectableEntityViewModel : EntitySelectionViewModel
    {
        private bool _selected;

        public SelectableEntityViewModel(Guid? id, string description) : base(id, description)
        {
        }

        public bool Selected {
            get {
                return _selected;
            }
            set {
                if (Equals(_selected, value)) return;
                _selected = value;
                NotifyOfPropertyChange();
            }
        }

        public SelectableEntityViewModel Clone()
        {
            // MemberwiseClone is shallow, so the copy starts with the same Selected value and
            // shares any referenced objects.
            return (SelectableEntityViewModel) MemberwiseClone();
        }
    }
}
