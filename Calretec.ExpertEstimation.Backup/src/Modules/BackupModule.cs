/*
 * Registers the file stream factory and the backup engine with Autofac, each created fresh for
 * every dependency.
 */
using Autofac;

namespace Calretec.ExpertEstimation.Backup.Modules
{
    public class BackupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FileStreamFactory>().As<IFileStreamFactory>().InstancePerDependency();
            builder.RegisterType<BackupEngine>().AsSelf().InstancePerDependency();
        }
    }
}
