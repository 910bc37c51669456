/*
 * Describes one calculation sheet line as read-only text, a nullable decimal total, formatting
 * flags and a nullable highlight colour, with change notification from INotifyPropertyChanged and
 * identity from IIdentifiable.
 */
using System.ComponentModel;
using System.Windows.Media;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels.Metrics
{
    public interface IMetricCalculationSheetLineViewModel : IIdentifiable, INotifyPropertyChanged
    {
        int LineNumber { get; }
        string Description { get; }
        string Formula { get; }
        decimal? Total { get; }
        bool IsItalics { get; }
        bool IsBold { get; }
        bool IsUnderlined { get; }
        Color? Highlight { get; }
    }
}
