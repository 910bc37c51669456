/*
 * Message carrying feature usage totals, the edition and whether the project is locked.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class UsabilityUpdatedClientMessage : ClientMessageBase
    {
        public UsabilityUpdatedClientMessage(FeatureUsageTotalsDto featureUsage, Editions edition, bool isProjectLocked)
        {
            FeatureUsage = featureUsage;
            Edition = edition;
            IsProjectLocked = isProjectLocked;
        }

        public FeatureUsageTotalsDto FeatureUsage { get; private set; }

        /// <summary>
        /// Only Edition has a public setter; FeatureUsage and IsProjectLocked can be set only
        /// through the constructor.
        /// </summary>
        public Editions Edition { get; set; }

        public bool IsProjectLocked { get; private set; }
    }
}
