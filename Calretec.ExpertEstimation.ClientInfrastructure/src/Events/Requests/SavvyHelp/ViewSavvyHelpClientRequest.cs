using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SavvyHelp
{
    /// <summary>
    /// Asks the help provider to show the Savvy help topic of the given target.
    /// </summary>
    public class ViewSavvyHelpClientRequest : ClientRequestBase
    {
        public ViewSavvyHelpClientRequest(SavvyHelpTarget savvyHelpTarget)
        {
            SavvyHelpTarget = savvyHelpTarget;
        }

        public SavvyHelpTarget SavvyHelpTarget { get; }
    }
}
