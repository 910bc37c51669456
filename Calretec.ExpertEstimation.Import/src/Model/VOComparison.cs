/*
 * Serialisable comparison record, tagged DbfFile.Comparison, holding a name, a quotation string
 * and an integer type.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Import.Model
{
    [DbfFile(DbfFile.Comparison)]
    [DataContract]
    public class VOComparison
    {
        [DataMember] public virtual string CmpName { get; set; }
        [DataMember] public virtual string Quotation { get; set; }
        [DataMember] public virtual int CmpType { get; set; }
    }
}
