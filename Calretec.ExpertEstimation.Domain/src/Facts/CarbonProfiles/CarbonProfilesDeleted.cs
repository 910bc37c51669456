/*
 * Immutable fact carrying the deleted carbon profiles and a HasProfiles flag. The caller supplies
 * the flag; it is not derived from the array.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles
{
    public sealed class CarbonProfilesDeleted : ProjectRelatedFact
    {
        public CarbonProfilesDeleted(Guid projectId, ICarbonProfile[] profiles,  
            bool hasProfiles) : base(projectId)
        {
            Profiles = profiles;
            HasProfiles = hasProfiles;
        }
        
        public ICarbonProfile[] Profiles { get; }
        public bool HasProfiles { get; }
    }
}
