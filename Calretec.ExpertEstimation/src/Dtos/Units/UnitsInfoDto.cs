/*
 * Groups unit names by where they are used, such as resources, cost schedules, matrices, take-offs
 * and carbon profiles, plus per-code-set lists and a policy units object.
 */
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Units
{
    [ProtoContract, DataContract]
    public class UnitsInfoDto
    {
        /// <summary>
        /// Each list starts empty, so a category with no units is an empty list rather than null
        /// after construction.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<string> ResourceUnits { get; set; } = new List<string>();

        [ProtoMember(2), DataMember]
        public List<string> ResourceUnitsPerUnitUnits { get; set; } = new List<string>();

        [ProtoMember(3), DataMember]
        public List<string> DirectCostScheduleUnits { get; set; } = new List<string>();

        [ProtoMember(4), DataMember]
        public List<string> OverheadCostScheduleUnits { get; set; } = new List<string>();

        [ProtoMember(5), DataMember]
        public List<string> MatricesUnits { get; set; } = new List<string>();

        [ProtoMember(6), DataMember]
        public List<CodeSetUnitsDto> CodeSetCodeUnits { get; set; } = new List<CodeSetUnitsDto>();

        /// <summary>
        /// This object has no initializer, unlike the lists, so it stays null until set.
        /// </summary>
        [ProtoMember(7), DataMember]
        public ServerPoliciesUnitsConfigurationDto PolicyUnits { get; set; }

        [ProtoMember(8), DataMember]
        public List<string> TakeOffUnits { get; set; } = new List<string>();

        [ProtoMember(9), DataMember]
        public List<string> CarbonProfileUnits { get; set; } = new List<string>();
    }

    /// <summary>
    /// Pairs a code set id with the unit names of its codes.
    /// </summary>
    [ProtoContract, DataContract]
    public class CodeSetUnitsDto
    {
        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public List<string> CodeUnits { get; set; } = new List<string>();
    }
}
