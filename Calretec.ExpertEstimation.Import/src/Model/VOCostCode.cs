/*
 * Serialisable cost code record tagged DbfFile.CostCoding and collected into VOProject.CostCodes.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Import.Model
{
    [DbfFile(DbfFile.CostCoding)]
    [DataContract]
    public class VOCostCode
    {
        /// <summary>
        /// The C_-prefixed names on DbfField differ from the property names; ResName, LineNo and
        /// SellVal carry none, so only their property names identify them.
        /// </summary>
        [DataMember, DbfField("C_Code")] public virtual string CCode { get; set; }
        [DataMember, DbfField("C_Desc")] public virtual string CDesc { get; set; }
        [DataMember, DbfField("C_Totals")] public virtual string CTotals { get; set; }
        [DataMember, DbfField("C_Unit")] public virtual string CUnit { get; set; }
        [DataMember, DbfField("C_Qty")] public virtual decimal CQty { get; set; }
        [DataMember] public virtual string ResName { get; set; }
        [DataMember, DbfField("C_Id")] public virtual int CId { get; set; }
        [DataMember] public virtual int LineNo { get; set; }
        [DataMember] public virtual decimal SellVal { get; set; }
    }
}
