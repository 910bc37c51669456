using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    /// <summary>
    /// A command that works wherever the user is in the client (not tied to one screen); the
    /// client registers every such command once, by its own type and as IApplicationWideCommand.
    /// </summary>
    public interface IApplicationWideCommand : ICommand
    {
    }
}
