/*
 * Immutable fact carrying the single carbon profile added to a project, even though the class name
 * is plural.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles
{
    public sealed class CarbonProfilesAdded : ProjectRelatedFact
    {
        public CarbonProfilesAdded(Guid projectId, ICarbonProfile carbonProfile) : base(projectId)
        {
            CarbonProfile = carbonProfile;
        }

        public ICarbonProfile CarbonProfile { get; }
    }
}
