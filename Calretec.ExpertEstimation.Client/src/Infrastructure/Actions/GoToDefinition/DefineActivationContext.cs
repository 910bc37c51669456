using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition
{
    /// <summary>
    /// Opens a defines screen on the define of the given name (Go To Definition).
    /// </summary>
    public class DefineActivationContext : IHighlightByNameActivationContext
    {
        public DefineActivationContext(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
