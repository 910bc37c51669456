/*
 * Persisted cost schedule view settings: it extends the grid view configuration storage with an
 * optional highlight colour, a tree view layout and three string-array selections, and concrete
 * subclasses derive from it.
 */
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;

public abstract class CostScheduleConfigurationStorageModelBase : GridViewConfigurationStorageModel
{
    protected CostScheduleConfigurationStorageModelBase()
    {
    }

    public Color? Highlight { get; set; }

    public TreeViewLayoutModel TreeViewLayout { get; set; }

    public string[] UnitRateSelection { get; set; }

    public string[] UnitTotalSelection { get; set; }

    public string[] FactorsSelection { get; set; }
}
