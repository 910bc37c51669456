/*
 * Serialisable schedule item record tagged DbfFile.ScheduleItems, most of whose members are
 * DataMembers, with DbfField names wherever the stored name differs from the property name. Two
 * computed flags, IsDirect and HasTakeoffParent, derive from LineNo and TakeoffParent. Because
 * they have no DataMember they are left out of serialisation and are recomputed from the stored
 * text each time they are read.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Import.Model
{
    [DbfFile(DbfFile.ScheduleItems)]
    [DataContract]
    // ReSharper disable once InconsistentNaming
    public class VOScheduleItem
    {
        /// <summary>
        /// Kept as a string rather than a number, which lets IsDirect search it for text.
        /// </summary>
        [DataMember] public string LineNo { get; set; }
        /// <summary>
        /// Ordinal, case-sensitive test: LineNo "OH4" gives false, while "12" and "oh4" give true;
        /// a null LineNo throws NullReferenceException.
        /// </summary>
        public bool IsDirect => !LineNo.Contains("OH");
        [DataMember] public string ItemNo { get; set; }
        [DataMember] public string Descript { get; set; }
        [DataMember] public decimal Qty { get; set; }
        [DataMember] public string QtyTime { get; set; }
        [DataMember] public string ResName { get; set; }
        [DataMember] public string Unit { get; set; }
        [DataMember] public string Djc { get; set; }
        [DataMember] public int DjcMode { get; set; }
        [DataMember] public string Nominate { get; set; }
        [DataMember] public int ItemType { get; set; }
        [DataMember] public int ItemStat { get; set; }
        [DataMember] public bool RateLock { get; set; }
        [DataMember] public string TenderVal { get; set; }
        [DataMember] public string SpreadGrp { get; set; }
        [DataMember] public decimal EstQty { get; set; }
        /// <summary>
        /// DbfField pairs a stored name with a differently named property, so ITEM_PLUG goes with
        /// AnticipatedRate and O_Rate_Dec with SellRateRoundingOverride.
        /// </summary>
        [DataMember, DbfField("ITEM_PLUG")] public decimal AnticipatedRate { get; set; }
        [DataMember] public string ItemLink { get; set; }
        [DataMember] public string Takeoff { get; set; }
        [DataMember, DbfField("TO_PARENT")] public string TakeoffParent { get; set; }
        /// <summary>
        /// Calls the IsNotNullOrWhiteSpace extension on every read, so the result follows any later
        /// change to TakeoffParent.
        /// </summary>
        public bool HasTakeoffParent => TakeoffParent.IsNotNullOrWhiteSpace();
        [DataMember] public bool ClcLkVal { get; set; }
        [DataMember] public string UniqueId { get; set; }
        [DataMember] public int MuMode { get; set; }
        [DataMember] public int RollUp { get; set; }

        [DataMember, DbfField("O_Rate_Dec")] public decimal SellRateRoundingOverride { get; set; }
        [DataMember] public bool MargExcl { get; set; }
        [DataMember] public decimal ExtraMar { get; set; }
        [DataMember] public string CostCode { get; set; }
        [DataMember] public string Activity { get; set; }
        [DataMember, DbfField("SCH_SORT_1")] public string SchSort1 { get; set; }
        [DataMember, DbfField("SCH_SORT_2")] public string SchSort2 { get; set; }
        [DataMember, DbfField("SCH_SORT_3")] public string SchSort3 { get; set; }
        [DataMember, DbfField("ITEM_NAME")] public string ItemGrouping { get; set; }
        /// <summary>
        /// Highlighted is an integer, unlike the three boolean font flags below it.
        /// </summary>
        [DataMember, DbfField("U_HILITE")] public int Highlighted { get; set; }
        [DataMember, DbfField("FONT_U")] public bool Underlined { get; set; }
        [DataMember, DbfField("FONT_I")] public bool Italics { get; set; }
        [DataMember, DbfField("FONT_B")] public bool Bold { get; set; }
        [DataMember, DbfField("ZERO_TEXT")] public string ZeroSellText { get; set; }
        [DataMember, DbfField("DUR_TYPE")] public string DurationType { get; set; }
        [DataMember, DbfField("ITEM_DUR")] public decimal Duration { get; set; }
        [DataMember, DbfField("ITEM_NOTE")] public string ItemNote { get; set; }
    }
}
