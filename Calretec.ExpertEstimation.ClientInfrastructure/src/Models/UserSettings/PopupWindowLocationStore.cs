/*
 * Keeps saved window placements keyed by view model name, which XmlSerializer writes as a
 * ViewModelSizes element holding one ViewModelSizeEntry per item. Lookup and update both take the
 * first entry whose name matches by case-sensitive string equality. The getter returns null when
 * no entry matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.WindowsLayout;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public class PopupWindowLocationStore
    {
        public PopupWindowLocationStore()
        {
            ViewModelSizes = new List<ViewModelSizeEntry>();
        }

        [XmlArray("ViewModelSizes")]
        [XmlArrayItem("ViewModelSizeEntry")]
        public List<ViewModelSizeEntry> ViewModelSizes { get; set; }

        public WindowPlacement? GetWindowPlacementForPopupViewModel(string viewModelName)
        {            
            return ViewModelSizes.FirstOrDefault(p => p.ViewModelName == viewModelName)?.Size;
        }

        public void AddOrUpdateSize(string viewModelName, WindowPlacement placement)
        {
            var existingViewModelSizeEntry = ViewModelSizes.FirstOrDefault(p => p.ViewModelName == viewModelName);
            // Changing the match in place keeps one entry per name, as long as every addition goes
            // through this method.
            if (existingViewModelSizeEntry != null)
            {
                existingViewModelSizeEntry.Size = placement;
                return;
            }

            ViewModelSizes.Add(new ViewModelSizeEntry {ViewModelName = viewModelName, Size = placement});
        }
    }
}
