/*
 * Autofac module whose Load only defers to the base Module and registers nothing itself.
 */
using Autofac;

namespace Calretec.ExpertEstimation.Import.Modules
{
    public class LoggerModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {

            base.Load(builder);
        }
    }
}
