using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

/// <summary>
/// ICommand that can execute Ribbon placement at ViewModel level
/// </summary>
public interface IRibbonCommand : ICommand, IHaveRibbonGroup
{
    /// <summary>
    /// Display and placement data for the command; execution and enablement come from ICommand.
    /// </summary>
    string Name { get; }
    int SortOrder { get; }
    string KeyTip { get; }
    bool ShowInMenu { get; }
    string ToolTip { get; }
}
