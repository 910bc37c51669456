/*
 * Carries a single read-only boolean, copied from the constructor argument, with no other state or
 * behaviour.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
    public class CheckedCostEstimatesAreReadOnlyChangedClientMessage : ClientMessageBase
    {
        public bool CheckCostEstimatesAreReadOnly { get; }

        public CheckedCostEstimatesAreReadOnlyChangedClientMessage(bool checkCostEstimatesAreReadOnly)
        {
            CheckCostEstimatesAreReadOnly = checkCostEstimatesAreReadOnly;
        }
    }
}
