/*
 * Serialisable record for one row of DbfFile.Bases that carries every settings column in a single
 * type. It implements all nineteen settings interfaces, and VOProject chooses which row serves
 * each one: for example, row 3 serves the project summary and margins, and row 4 serves workdays,
 * delays and cash flow. Most settings are held here as raw strings, and VOProject interprets only
 * a few of them, such as Wbs and ResExtn.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Import.Model
{
    [DbfFile(DbfFile.Bases)]
    [DataContract]
    public class VOBase : ITenderInfo,
        IOpeningNote,
        ITermsAndConditions,
        IProjectSummary,
        IResourceTypeMargins,
        IAdjustments,
        ISpreadOptions,
        IGlobalDefines,
        IWorkdays,
        IProjectRisks,
        IProjectPremarginAdjustments,
        IToDos,
        IResourceTypeExtensions,
        IProjectCurrency,
        IProjectCurrencyConversions,
        IMarginSettings,
        ICashFlowInfo,
        IAuthority,
        IOverlay
    {
        [DataMember] public string TenTitle { get; set; }
        [DataMember] public string TenClient { get; set; }
        [DataMember] public string OpenMsg { get; set; }
        [DataMember] public string Terms { get; set; }
        [DataMember] public decimal OallMar { get; set; }
        [DataMember] public string DcPltMar { get; set; }
        [DataMember] public string DcLabMar { get; set; }
        [DataMember] public string DcMatMar { get; set; }
        [DataMember] public string DcSubMar { get; set; }
        [DataMember] public string OhPltMar { get; set; }
        [DataMember] public string OhLabMar { get; set; }
        [DataMember] public string OhMatMar { get; set; }
        [DataMember] public string OhSubMar { get; set; }
        [DataMember] public decimal Margin { get; set; }
        [DataMember] public decimal ProvMarg { get; set; }
        [DataMember] public decimal CorpMar { get; set; }
        [DataMember] public int CorpStyle { get; set; }
        [DataMember] public int MuStyle { get; set; }
        [DataMember] public string RoMar { get; set; }
        [DataMember] public string PreAdj { get; set; }
        [DataMember] public string AdjMar { get; set; }
        [DataMember] public string PostAdj { get; set; }
        [DataMember] public bool IncProv { get; set; }
        [DataMember] public string GlobDef { get; set; }
        [DataMember] public bool ApplyGst { get; set; }
        [DataMember] public decimal Gst { get; set; }
        [DataMember] public bool GstInSell { get; set; }
        [DataMember] public string SprdInfo { get; set; }
        [DataMember] public string ResUnit { get; set; }
        [DataMember] public string DefTender { get; set; }
        [DataMember] public string ResSell { get; set; }
        [DataMember] public string Risk { get; set; }
        /// <summary>
        /// VOProject reads PwMode across all rows, treating any nonzero value as passwords in use
        /// and any value of 1 as allowing read-only access.
        /// </summary>
        [DataMember] public int PwMode { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string ToDo { get; set; }
        /// <summary>
        /// VOProject.SetBases parses only row 0's value, passing it through the array parser to
        /// build the Wbs field definitions.
        /// </summary>
        [DataMember] public string Wbs { get; set; }
        [DataMember] public string RsSubtype { get; set; }
        /// <summary>
        /// Held as text; VOProject converts row 0's value with Convert.ToBoolean, so it must read
        /// True or False or be null.
        /// </summary>
        [DataMember] public string ResExtn { get; set; }
        [DataMember] public string Workday { get; set; }
        [DataMember] public string Currency { get; set; }
        [DataMember] public string CurrConv { get; set; }
        /// <summary>
        /// VOProject reads Locked and Password from row 7 only.
        /// </summary>
        [DataMember] public bool Locked { get; set; }
        [DataMember] public DateTime PrgStart { get; set; }
        [DataMember] public DateTime PrgFin { get; set; }
        [DataMember] public string PrgPeriod { get; set; }
        [DataMember] public string PrgType { get; set; }
        [DataMember] public string Delays { get; set; }
        [DataMember] public string Authority { get; set; }
        /// <summary>
        /// CalculateEscalation from row 0 sets EscalationEnabled, and the four defaults below are
        /// copied from row 0 into an array ordered labour, material, plant, subcontract.
        /// </summary>
        [DataMember, DbfField("Calc_Escl")] public bool CalculateEscalation { get; set; }
        [DataMember, DbfField("Def_Esc_L")] public string DefaultEscalationLabour { get; set; }
        [DataMember, DbfField("Def_Esc_M")] public string DefaultEscalationMaterial { get; set; }
        [DataMember, DbfField("Def_Esc_P")] public string DefaultEscalationPlant { get; set; }
        [DataMember, DbfField("Def_Esc_S")] public string DefaultEscalationSubcontract { get; set; }
        [DataMember] public string PayVar { get; set; }
        /// <summary>
        /// These two values are read only from row 4 and only when at least five rows exist;
        /// otherwise VOProject uses 'N' and 0.
        /// </summary>
        [DataMember, DbfField("ESCDE_MODE")] public char EscalationCodeAllocationMode { get; set; }
        [DataMember, DbfField("ES_CDE")] public int EscalationAllocationCode { get; set; }
        
    }
}
