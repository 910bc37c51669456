/*
 * Immutable fact naming a carbon profile, which field of it changed, and the value as an untyped
 * object. Handlers must cast Value to the type that matches Field.
 */
using System;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles
{
    public sealed class CarbonProfileFieldChanged:ProjectRelatedFact
    {
        public ICarbonProfile CarbonProfile { get; }
        public CarbonProfileField Field { get; }
        public object Value { get; }

        public CarbonProfileFieldChanged(Guid projectId, ICarbonProfile carbonProfile, 
            CarbonProfileField field, object value) : base(projectId)
        {
            CarbonProfile = carbonProfile;
            Field = field;
            Value = value;
        }

    }
}
