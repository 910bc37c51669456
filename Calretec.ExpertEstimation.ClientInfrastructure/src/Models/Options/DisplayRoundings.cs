using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    /// <summary>
    /// The number of decimal places shown for each kind of figure on screens and in reports.
    /// </summary>
    public class DisplayRoundings : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int CostScheduleQuantity { get; set; } = 2;

        public int CostScheduleEstimatedRate { get; set; } = 2;

        public int CostScheduleUnitTotal { get; set; } = 2;

        public int ResourceExplorerRate { get; set; } = 2;

        public int MetricTotal { get; set; } = 2;

        public int MetricPercentage { get; set; } = 2;

        public int ReportQuantity { get; set; } = 2;

        public int ReportRate { get; set; } = 2;

        public int ReportTotal { get; set; } = 2;

        public int ReportPercentage { get; set; } = 2;
    }
}
