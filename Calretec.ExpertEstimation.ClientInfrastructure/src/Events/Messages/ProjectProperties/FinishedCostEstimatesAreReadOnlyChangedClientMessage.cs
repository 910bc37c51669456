/*
 * Carries a single boolean, fixed at construction through a get-only property, and adds nothing
 * beyond ClientMessageBase.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
    public class FinishedCostEstimatesAreReadOnlyChangedClientMessage : ClientMessageBase
    {
        public bool FinishedCostEstimatesAreReadOnly { get; }

        public FinishedCostEstimatesAreReadOnlyChangedClientMessage(bool finishedCostEstimatesAreReadOnly)
        {
            FinishedCostEstimatesAreReadOnly = finishedCostEstimatesAreReadOnly;
        }
    }
}
