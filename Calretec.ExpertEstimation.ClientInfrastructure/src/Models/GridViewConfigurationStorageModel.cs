using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// A saved configuration of a screen built around one grid: its name, whether it is active and
    /// the grid layout (see ConfigurationStorageModelBase).
    /// </summary>
    public abstract class GridViewConfigurationStorageModel : ConfigurationStorageModelBase
    {
    }

    /// <summary>
    /// The saved state of a tree view (kept with the layout of a cost schedule).
    /// </summary>
    public class TreeViewLayoutModel
    {
    }
}
