/*
 * Flag set with a single field, Quantity, plus None at 0; both are data contract members marked
 * for the Genesis edition.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    [Flags]
    [DataContract]
    public enum QuantitiesOverTimeFields
    {
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        None = 0,
        [EnumMember]
        [SupportedInEditions(Editions.Genesis)]
        Quantity = 1
    }
}
