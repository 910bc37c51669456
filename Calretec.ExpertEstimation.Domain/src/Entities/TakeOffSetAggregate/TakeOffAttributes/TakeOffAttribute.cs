/*
 * Represents one take-off attribute with a name, description and sort order. Each setter stores
 * the new value and raises a matching domain fact carrying the project id, this entity's Id and
 * the new value, but only when the value actually differs.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes
{
	[ProtoContract(Surrogate = typeof (TakeOffAttributeSurrogate))]
	public class TakeOffAttribute : Entity, ITakeOffAttribute, IGetPersisted
	{
		public TakeOffAttribute()
		{
			// for serialization
		}

		[JsonConstructor]
		public TakeOffAttribute(string name, string description, int sortOrder)
		{
			Name = name;
			Description = description;
			SortOrder = sortOrder;
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
		public int SortOrder { get; private set; }

		public void SetName(Guid projectId, string name)
		{
			// Equal values return early, so reassigning the same name raises no fact. The
			// comparison is ordinal and case-sensitive, so changing only the letter case still
			// raises one.
			if (Name == name) return;

			Name = name;
			DomainFacts.Raise(new TakeOffAttributeNameChanged(projectId, Id, Name));
		}

		public void SetDescription(Guid projectId, string description)
		{
			if (Description == description) return;

			Description = description;
			DomainFacts.Raise(new TakeOffAttributeDescriptionChanged(projectId, Id, Description));
		}

		public void SetSortOrder(Guid projectId, int sortOrder)
		{
			if (SortOrder == sortOrder) return;

			SortOrder = sortOrder;
			DomainFacts.Raise(new TakeOffAttributeSortOrderChanged(projectId, Id, SortOrder));
		}
	}
}
