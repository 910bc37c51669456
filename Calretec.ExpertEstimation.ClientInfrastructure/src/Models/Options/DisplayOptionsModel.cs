using System.ComponentModel;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    /// <summary>
    /// The display page of the options: the user's formatting profiles, one of them active.
    /// </summary>
    public class DisplayOptionsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public List<DisplayOptionsFormattingProfileModel> FormattingProfiles { get; set; } = new List<DisplayOptionsFormattingProfileModel>();

        /// <summary>
        /// The window title format with {variables}; null uses the default format.
        /// </summary>
        public string FormattedApplicationText { get; set; }
    }

    /// <summary>
    /// A named set of colours for the formatting elements (highlights, state foregrounds, ...).
    /// </summary>
    public class DisplayOptionsFormattingProfileModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public DisplayOptionsFormattingElementModel[] FormattingElements { get; set; } = Array.Empty<DisplayOptionsFormattingElementModel>();
    }

    /// <summary>
    /// The colour of one formatting element, by the element's name; null keeps its default.
    /// </summary>
    public class DisplayOptionsFormattingElementModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string ElementName { get; set; }

        public Color? Color { get; set; }
    }
}
