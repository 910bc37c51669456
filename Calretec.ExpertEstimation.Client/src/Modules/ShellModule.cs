using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Module = Autofac.Module;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// The shell and its workspace are single: the bootstrapper shows the shell, and the results
    /// that open tabs are given the same shell.
    /// </summary>
    public class ShellModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<ShellViewModel>().AsSelf().SingleInstance();
            builder.RegisterType<WorkspaceViewModel>().AsSelf().SingleInstance();
            // One alerts list, shown by the main window and every page of the File menu.
            builder.RegisterType<AlertsViewModel>().AsSelf().SingleInstance();
            // The docking layout of the tabs.
            builder.RegisterType<Infrastructure.Docking.TabManager>().As<Infrastructure.Docking.ITabManager>().SingleInstance();
        }
    }
}
