/*
 * Gathers the options pages into one object that is saved and loaded as a whole. The constructor
 * creates every sub-model, so each page of a new instance is non-null and starts at that page's
 * own defaults.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    /// <summary>
    /// The user's options (the options dialog), kept in the user settings. Each page of the dialog
    /// is one sub-model.
    /// </summary>
    public class OptionsModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each page is created here rather than left null, so the code that reads a page can use
        /// it at once. The setters are public, so a caller can still replace a page or set it to
        /// null after construction.
        /// </summary>
        public OptionsModel()
        {
            GeneralOptions = new GeneralOptionsModel();
            WorkflowOptions = new WorkflowOptionsModel();
            // This page also holds the autosave retention count and days, which it inherits from
            // CostEstimateAutosaveOptions.
            CostEstimateOptions = new CostEstimateOptionsModel();
            AudioOptions = new AudioOptionsModel();
            CommonPhrasesOptions = new CommonPhrasesOptionsModel();
            ConflictResolutionOptions = new ConflictResolutionOptionsModel();
            DisplayRoundings = new DisplayRoundings();
            DisplayOptions = new DisplayOptionsModel();
            ReportOptions = new ReportOptionsModel();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public GeneralOptionsModel GeneralOptions { get; set; }

        public WorkflowOptionsModel WorkflowOptions { get; set; }

        public CostEstimateOptionsModel CostEstimateOptions { get; set; }

        public AudioOptionsModel AudioOptions { get; set; }

        public CommonPhrasesOptionsModel CommonPhrasesOptions { get; set; }

        public ConflictResolutionOptionsModel ConflictResolutionOptions { get; set; }

        /// <summary>
        /// Decimal places shown for each kind of figure.
        /// </summary>
        public DisplayRoundings DisplayRoundings { get; set; }

        public DisplayOptionsModel DisplayOptions { get; set; }

        public ReportOptionsModel ReportOptions { get; set; }
    }
}
