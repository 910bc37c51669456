/*
 * Holds a named take-off define with a description and a decimal value. The value starts at zero
 * unless the JSON constructor supplies one, and SetValue replaces it without raising any domain
 * fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines
{
	[ProtoContract(Surrogate = typeof(TakeOffDefineSurrogate))]
	public class TakeOffDefine : ITakeOffDefine, IGetPersisted
	{
		public TakeOffDefine()
		{
			// For serialisation
		}

		public TakeOffDefine(string name, string description)
		{
			Name = name;
			Description = description;
			Value = Decimal.Zero;
		}

		[JsonConstructor]
		public TakeOffDefine(string name, string description, decimal value) : this(name, description)
		{
			Value = value;
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
		public decimal Value { get; private set; }

		public void SetValue(decimal value)
		{
			Value = value;
		}
	}
}
