/*
 * Autofac module that registers each type in its own assembly assignable to IValidateFeature under
 * all its interfaces, creating a new instance per resolve.
 */
using Autofac;

using System.Reflection;

namespace Calretec.ExpertEstimation.Import.Modules
{
    public class ValidationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder
                .RegisterAssemblyTypes(typeof(ValidationModule).Assembly)
                .Where(t => t.IsAssignableTo<FeatureValidations.IValidateFeature>())
                .AsImplementedInterfaces()
                .InstancePerDependency();
        }
    }
}
