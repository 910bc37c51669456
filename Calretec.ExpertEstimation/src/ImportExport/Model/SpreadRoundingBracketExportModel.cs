/*
 * Holds one rounding bracket of the spread options: an integer upper value, a decimal-place count
 * and a rate-only flag.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "SpreadRoundingBracket", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class SpreadRoundingBracketExportModel
	{
		[DataMember]
		public int ValueUpTo { get; set; }
		[DataMember]
		public int RoundToDecimalPlaces { get; set; }
		[DataMember]
		public bool IsRateOnly { get; set; }
	}
}
