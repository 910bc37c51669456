using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces
{
    /// <summary>
    /// An action shown on the ribbon; its attributes (RibbonGroup, RibbonCaption, RibbonGlyph, ...)
    /// place and describe it.
    /// </summary>
    public interface IRibbonAction : INotifyPropertyChanged
    {
        bool CanExecute { get; }
    }
}
