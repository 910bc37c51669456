/*
 * Pairs an item id with its escalated resource values.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
	[ProtoContract(Surrogate = typeof(Surrogates.EscalationItemResultSurrogate))]
	public class EscalationItemResult : IEscalationItemResult, IGetPersisted
	{
		public EscalationItemResult()
		{

		}

		public EscalationItemResult(Guid id)
		{
			Id = id;
		}

		[JsonConstructor]
		public EscalationItemResult(Guid id, EscalatedResourceValue resourceEscalationValues)
		{
			Id = id;
			ResourceEscalationValues = resourceEscalationValues;
		}

		/// <summary>
		/// The initializer gives the parameterless and id constructors an empty value; the JSON
		/// constructor then overwrites it with whatever is passed, null included.
		/// </summary>
		public EscalatedResourceValue ResourceEscalationValues { get; set; } = new EscalatedResourceValue();

		public Guid Id { get; set; }
	}
}
