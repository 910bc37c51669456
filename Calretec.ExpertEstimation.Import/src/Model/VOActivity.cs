/*
 * Serialisable activity record tagged DbfFile.Activities, whose ten properties are all DataMembers
 * and none of which carries a DbfField name.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Import.Model
{
    [DbfFile(DbfFile.Activities)]
    [DataContract]
    public class VOActivity
    {
        [DataMember] public string ActName { get; set; }
        [DataMember] public string ActDesc { get; set; }
        [DataMember] public decimal ActDur { get; set; }
        [DataMember] public string ActDurTy { get; set; }
        [DataMember] public DateTime ActStDat { get; set; }
        [DataMember] public decimal Income { get; set; }
        [DataMember] public string ActResc { get; set; }
        [DataMember] public string Costs { get; set; }
        /// <summary>
        /// ActId and LineNo are plain integers here; nothing in this type checks them for
        /// uniqueness or range.
        /// </summary>
        [DataMember] public int ActId { get; set; }
        [DataMember] public int LineNo { get; set; }
    }
}
