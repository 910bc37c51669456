/*
 * Models one carbon-profile conflict as a named resolution whose choice is one of three shared
 * options: keep the project item, keep the donor, or keep both. The decision and event broker go
 * to the Resolution base.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CarbonProfiles
{
    public sealed class CarbonProfileResolution : Resolution<CarbonProfileResolutionDecision>
    {
        /// <summary>
        /// These three entries are static, so every resolution's option list refers to the same
        /// objects.
        /// </summary>
        public static EnumerationMember KeepProject = new EnumerationMember(CarbonProfileResolutionDecision.KeepProjectItem);
        public static EnumerationMember KeepDonor = new EnumerationMember(CarbonProfileResolutionDecision.KeepDonor);
        public static EnumerationMember KeepBothItems = new EnumerationMember(CarbonProfileResolutionDecision.KeepBothItems);

        public CarbonProfileResolution(string name, CarbonProfileResolutionDecision? decision, IClientEventBroker eventBroker) : base(decision, eventBroker)
        {
            Name = name;
            // Options are offered in the order project, both, donor, which is not the order the
            // fields are declared in.
            ResolutionDecisions = new List<EnumerationMember>() { KeepProject, KeepBothItems, KeepDonor };
        }

        public string Name { get; }
        public IList<EnumerationMember> ResolutionDecisions { get; }
    }
}
