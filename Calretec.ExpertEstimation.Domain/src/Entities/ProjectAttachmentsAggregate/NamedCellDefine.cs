/*
 * Pairs a name with a decimal value inside NamedCellDefineList; Value is public so that list can
 * change it in place.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate
{
	[ProtoContract(Surrogate = typeof(NamedCellDefineSurrogate))]
	public class NamedCellDefine
		: INamedCellDefine
	{
		public NamedCellDefine()
		{
		}

		[JsonConstructor]
		public NamedCellDefine(
			string name,
			decimal value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }

		public decimal Value { get; set; }
	}
}
