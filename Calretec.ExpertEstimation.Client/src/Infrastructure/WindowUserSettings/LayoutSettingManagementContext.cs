/*
 * Carries a view, its view model, its layout model and a restore-layout flag together as settable
 * properties, with no behaviour of its own.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.WindowUserSettings
{
    public class LayoutSettingManagementContext : ILayoutSettingManagementContext
    {
        public object View { get; set; }
        
        public ViewModel ViewModel { get; set; }

        public IViewLayoutModel LayoutModel { get; set; }

        public bool RestoreLayout { get; set; }
    }
}
