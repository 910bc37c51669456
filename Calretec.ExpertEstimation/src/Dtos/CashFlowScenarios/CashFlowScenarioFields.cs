/*
 * Flag set of cash flow scenario fields. Name is 1 and Description is 2, so both together are 3;
 * every member is marked for all editions and as a data contract member.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [DataContract]
    [Flags]
    public enum CashFlowScenarioFields
    {
        [EnumMember, SupportedInEditions(Editions.All)]
        None = 0,
        [EnumMember, SupportedInEditions(Editions.All)]
        [Description("Name")]
        Name = 1,
        [EnumMember, SupportedInEditions(Editions.All)]
        [Description("Description")]
        Description = 2
    }
}
