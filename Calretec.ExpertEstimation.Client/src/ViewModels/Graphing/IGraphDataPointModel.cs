/*
 * A graph data point that raises change notifications and names its series.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Graphing
{
    public interface IGraphDataPointModel : INotifyPropertyChanged
    {
        string SeriesName { get; }
    }
}
