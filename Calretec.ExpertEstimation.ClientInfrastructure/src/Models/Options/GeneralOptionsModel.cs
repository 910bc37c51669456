using System.ComponentModel;
using Serilog.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    /// <summary>
    /// The general page of the options: editing, closing, rendering and logging.
    /// </summary>
    public class GeneralOptionsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Editing starts as soon as a cell is typed into.
        /// </summary>
        public bool IsAutomaticEditingEnabled { get; set; } = true;

        /// <summary>
        /// Closing the application asks first.
        /// </summary>
        public bool IsPromptOnCloseEnabled { get; set; } = true;

        public bool UseSoftwareOnlyRendering { get; set; }

        public LogEventLevel LoggingLevel { get; set; } = LogEventLevel.Information;
    }
}
