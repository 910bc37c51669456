/*
 * Mutable bundle given to layout strategies. It holds the view as an untyped object, its view
 * model, the layout model, and a flag for whether to restore the layout.
 */
#nullable enable
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.WindowUserSettings
{
    public interface ILayoutSettingManagementContext
    {
        object View { get; set; }
        ViewModel ViewModel { get; set; }
        IViewLayoutModel LayoutModel { get; set; }
        bool RestoreLayout { get; set; }
    }
}
