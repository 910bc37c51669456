/*
 * Holds one schedule item's escalated values twice over, once for the cost estimate and once for
 * the item total, along with a summation flag.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
	[ProtoContract(Surrogate = typeof(Surrogates.EscalationScheduleItemResultSurrogate))]
	public class EscalationScheduleItemResult : IEscalationScheduleItemResult
	{
		public EscalationScheduleItemResult()
		{
		}

		public EscalationScheduleItemResult(Guid id)
		{
			Id = id;
		}

		[JsonConstructor]
		public EscalationScheduleItemResult(Guid id, EscalatedResourceValue costEstimateResourceEscalationValues, EscalatedResourceValue itemTotalResourceEscalationValues, bool isSummation)
		{
			Id = id;
			CostEstimateResourceEscalationValues = costEstimateResourceEscalationValues;
			ItemTotalResourceEscalationValues = itemTotalResourceEscalationValues;
			IsSummation = isSummation;
		}

		/// <summary>
		/// Both backing fields are filled with an empty EscalatedResourceValue on first read.
		/// Setting a property to null, or passing null to the JSON constructor, therefore reads
		/// back as a fresh empty value rather than null.
		/// </summary>
		private EscalatedResourceValue _costEstimateResourceEscalationValues;
		public EscalatedResourceValue CostEstimateResourceEscalationValues
		{
			get => _costEstimateResourceEscalationValues ?? (_costEstimateResourceEscalationValues = new EscalatedResourceValue());
			set => _costEstimateResourceEscalationValues = value;
		}

		private EscalatedResourceValue _itemTotalResourceEscalationValues;
		public EscalatedResourceValue ItemTotalResourceEscalationValues
		{
			get => _itemTotalResourceEscalationValues ?? (_itemTotalResourceEscalationValues = new EscalatedResourceValue());
			set => _itemTotalResourceEscalationValues = value;
		}

		public Guid Id { get; set; }
		public bool IsSummation { get; set; }
	}
}
