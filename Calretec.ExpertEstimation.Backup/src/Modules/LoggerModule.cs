/*
 * An Autofac module whose Load adds nothing beyond the base module.
 */
using Autofac;

namespace Calretec.ExpertEstimation.Backup.Modules
{
    public class LoggerModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
        }
    }
}
