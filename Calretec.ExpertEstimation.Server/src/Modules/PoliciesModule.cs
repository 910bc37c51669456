namespace Calretec.ExpertEstimation.Server.Modules
{
  using Autofac;
  using Policies;

  /// <summary>
  /// A module that is responsible for wiring up all Policy classes
  /// </summary>
  public class PoliciesModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      // No lifetime is given, so Autofac's default applies and each resolve gets a new validator.
      builder.RegisterType<ResourcePolicyValidator>()
        .AsImplementedInterfaces();

      // Each definition is exposed only as IResourcePolicyDefinition. Consumers receive all of
      // them by resolving IEnumerable<IResourcePolicyDefinition>.
      builder.RegisterAssemblyTypes(typeof(IResourcePolicyDefinition).Assembly)
        .Where(t => t.IsAssignableTo<IResourcePolicyDefinition>() && t.IsClass && !t.IsAbstract)
        .As<IResourcePolicyDefinition>();
    }
  }
}
