using System.ComponentModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    /// <summary>
    /// How many autosaves of a cost estimate are kept, and for how long.
    /// </summary>
    public class CostEstimateAutosaveOptions : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The newest this many autosaves of an estimate are kept.
        /// </summary>
        public int AutosaveRetentionCount { get; set; } = 5;

        /// <summary>
        /// Autosaves older than this many days are removed when the client closes.
        /// </summary>
        public int AutosaveRetentionDays { get; set; } = 30;
    }

    /// <summary>
    /// The cost estimate page of the options: the calculation mode new lines start in and the
    /// autosave retention.
    /// </summary>
    public class CostEstimateOptionsModel : CostEstimateAutosaveOptions
    {
        public CostEstimateCalculationMode CostScheduleEstimateMode { get; set; } = CostEstimateCalculationMode.Quantity;

        public CostEstimateCalculationMode GroupResourceEstimateMode { get; set; } = CostEstimateCalculationMode.Quantity;

        public CostEstimateCalculationMode MatrixItemEstimateMode { get; set; } = CostEstimateCalculationMode.Quantity;

        /// <summary>
        /// The estimate window closes when its parent item is set Finished or Check.
        /// </summary>
        public bool CloseWindowWhenParentIsFinishedOrChecked { get; set; }
    }

    /// <summary>
    /// Autosave of open cost estimates: whether it runs and how often.
    /// </summary>
    public class CostEstimateAutosaveSettingsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsAutosaveEnabled { get; set; } = true;

        public int AutosaveIntervalMinutes { get; set; } = 5;
    }

    /// <summary>
    /// Options of the data relay (exchange of project data with other programs).
    /// </summary>
    public class DataRelayOptionsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string LastFolder { get; set; }
    }
}
