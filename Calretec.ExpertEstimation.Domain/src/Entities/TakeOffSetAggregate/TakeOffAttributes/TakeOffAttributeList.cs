/*
 * Keeps a list of take-off attributes whose names are unique ignoring case, and removes them by
 * Id. Attributes can be added singly, in bulk, or with a fixed Id on reinsertion. Every add path
 * goes through AddTakeOffAttributeInternal for the name check and then raises
 * TakeOffAttributeAdded with the project and take-off ids supplied by the caller. Items exposes
 * the live backing list typed as the interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes
{
	[ProtoContract(Surrogate = typeof(TakeOffAttributeListSurrogate))]
	public class TakeOffAttributeList : ITakeOffAttributeList, IGetPersisted
	{
		private readonly List<TakeOffAttribute> _items;

		public TakeOffAttributeList()
		{
			// Each new list gets a fresh LockId, while the JSON constructor keeps the stored one
			// instead.
			LockId = Guid.NewGuid();
			_items = new List<TakeOffAttribute>();
		}

		[JsonConstructor]
		public TakeOffAttributeList(Guid lockId, IEnumerable<TakeOffAttribute> items)
		{
			LockId = lockId;
			_items = new List<TakeOffAttribute>(items);
		}

		public Guid LockId { get; private set; }

		public IEnumerable<ITakeOffAttribute> Items
		{
			get
			{
				return _items;
			}
		}

		public TakeOffAttribute ReInsertTakeOffAttribute(Guid projectId, Guid takeOffId, Guid attributeId, string resolvedName, string description, int sortOrder)
		{
			// The Id check runs before the name check, so a clash on either throws before anything
			// is added. The Id is assigned only after the internal add, overwriting whatever Id
			// the constructor left on the new entity.
			if (_items.Any(item => item.Id == attributeId))
				throw new ArgumentException("An attribute with Id " + attributeId + " already exist.");

			var takeOffAttribute = AddTakeOffAttributeInternal(resolvedName, description, sortOrder);
			takeOffAttribute.Id = attributeId;
			DomainFacts.Raise(new TakeOffAttributeAdded(projectId, takeOffId, takeOffAttribute));
			return takeOffAttribute;
		}

		public TakeOffAttribute AddTakeOffAttribute(Guid projectId, Guid takeOffId, string resolvedName, string description, int sortOrder)
		{
			var takeOffAttribute = AddTakeOffAttributeInternal(resolvedName, description, sortOrder);
			DomainFacts.Raise(new TakeOffAttributeAdded(projectId, takeOffId, takeOffAttribute));
			return takeOffAttribute;
		}

		public TakeOffAttribute[] AddTakeOffAttributes(Guid projectId, Guid takeOffId, TakeOffAttributeMetadataDto[] attributes)
		{
			// Attributes are added in array order. If one has a duplicate name, the exception
			// stops the loop, and the earlier ones stay added with their facts already raised.
			return attributes.Select(a => AddTakeOffAttribute(projectId, takeOffId, a.Name, a.Description, a.SortOrder)).ToArray();
		}

		private TakeOffAttribute AddTakeOffAttributeInternal(string resolvedName, string description, int sortOrder)
		{
			if (_items.Any(ma => ma.Name.Equals(resolvedName, StringComparison.OrdinalIgnoreCase)))
			{
				throw new ExpertEstimationException("TakeOff Attributes must have a unique name");
			}

			var takeOffAttribute = new TakeOffAttribute(resolvedName, description, sortOrder);
			_items.Add(takeOffAttribute);
			return takeOffAttribute;
		}

		public void RemoveTakeOffAttribute(Guid projectId, Guid takeOffId, Guid attributeId)
		{
			var takeOffAttribute = _items.FirstOrDefault(a => a.Id == attributeId);
			if (takeOffAttribute != null)
			{
				_items.Remove(takeOffAttribute);
			}

			DomainFacts.Raise(new TakeOffAttributeRemoved(projectId, takeOffId, takeOffAttribute));
		}
	}
}
