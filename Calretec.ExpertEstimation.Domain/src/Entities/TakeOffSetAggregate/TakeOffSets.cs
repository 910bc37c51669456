/*
 * Manages the project's take-off sets through two creation routes. The public AddTakeOffSet builds
 * a set from default or given names, makes those names unique and raises TakeOffSetAdded. Import,
 * reinsert and paste all go through a private AddTakeOffSet that rejects any name or
 * reference-name clash instead of renaming; reinsert and paste then raise TakeOffDefinesUpdated
 * followed by their own fact. Renames enforce uniqueness against the other sets, and
 * DeleteTakeOffSets removes sets by Id and returns what it removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate
{
	[ProtoContract(Surrogate = typeof (TakeOffSetsSurrogate))]
	public class TakeOffSets : OneToOneAggregateOfAProject, IGetPersisted
	{
		private readonly List<TakeOffSet> _items;

		public TakeOffSets()
		{
			_items = new List<TakeOffSet>();
		}

		public TakeOffSets(Guid projectId)
			: base(projectId)
		{
			_items = new List<TakeOffSet>();
		}

		[JsonConstructor]
		public TakeOffSets(Guid projectId, IEnumerable<TakeOffSet> items)
			: this(projectId)
		{
			// A null items sequence yields an empty collection rather than throwing.
			if (items != null)
			{
				_items.AddRange(items);
			}
		}

		public virtual IEnumerable<ITakeOffSet> Items
		{
			get { return _items; }
		}

		public virtual ITakeOffSet AddTakeOffSet(Guid projectId, string newName = "Take Off Set",
			string newReferenceName = "TakeOff", string newDescription = "", IEnumerable<string> attributes = null)
		{
			var existingNames = _items.Select(i => i.Name);
			var existingReferenceNames = _items.Select(i => i.ReferenceName);

			// Names are compared with the existing ones ignoring case under the current culture.
			// The name is passed the pattern " ({0})" and the reference name the pattern "{0}".
			newName = newName.ToUniqueString(existingNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");
			newReferenceName = newReferenceName.ToUniqueString(existingReferenceNames,
				StringComparison.CurrentCultureIgnoreCase, "{0}");

			TakeOffSet takeOffSet;
			if (attributes != null)
			{
				// Attribute names become metadata with new Guids, no description and a 1-based
				// sort order taken from their position; for example, ["Width", "Height"] gives
				// sort orders 1 and 2.
				var attrArray = attributes.Select((name, index) =>
					new TakeOffAttributeMetadataDto(Guid.NewGuid(), name, null, index + 1)).ToArray();

				takeOffSet = new TakeOffSet(newName, newDescription, newReferenceName, attrArray);
			}
			else
			{
				takeOffSet = new TakeOffSet(newName, newDescription, newReferenceName, null);
			}

			_items.Add(takeOffSet);

			DomainFacts.Raise(new TakeOffSetAdded(projectId, takeOffSet, (_items.Count > 0)));

			return takeOffSet;
		}

		public virtual ITakeOffSet ImportTakeOffSet(Guid projectId, string name, string description, string referenceName,
			IUpdateableTakeOff takeOff, TakeOffDefineList takeOffDefineList, TakeOffAttributeList takeOffAttributeList)
		{
			// The new set gets a fresh Guid as its Id, and "import" appears only in the clash
			// error message.
			return AddTakeOffSet(Guid.NewGuid(), "import", name, description, referenceName, takeOff, takeOffDefineList, takeOffAttributeList);
		}

		public virtual ITakeOffSet ReInsertTakeOffSet(Guid projectId, Guid id, string name, string description,
			string referenceName, IUpdateableTakeOff takeOff, TakeOffDefineList takeOffDefineList,
			TakeOffAttributeList takeOffAttributeList)
		{
			// The caller's id becomes the set's Id, and the defines-updated fact is raised before
			// the reinserted fact.
			var takeOffSet = AddTakeOffSet(id, "restore", name, description, referenceName, takeOff, takeOffDefineList, takeOffAttributeList);
			DomainFacts.Raise(new TakeOffDefinesUpdated(projectId));
			DomainFacts.Raise(new TakeOffSetReInserted(projectId, takeOffSet));
			return takeOffSet;
		}

		public virtual ITakeOffSet PasteTakeOffSet(Guid projectId, string name, string description, string referenceName,
			IUpdateableTakeOff takeOff, TakeOffDefineList takeOffDefineList, TakeOffAttributeList takeOffAttributeList)
		{
			var takeOffSet = AddTakeOffSet(Guid.NewGuid(), "paste", name, description, referenceName, takeOff, takeOffDefineList, takeOffAttributeList);
			DomainFacts.Raise(new TakeOffDefinesUpdated(projectId));
			DomainFacts.Raise(new TakeOffSetPasted(projectId, takeOffSet));
			return takeOffSet;
		}

		private TakeOffSet AddTakeOffSet(Guid id, string actionName, string name, string description, string referenceName, IUpdateableTakeOff takeOff, TakeOffDefineList takeOffDefineList, TakeOffAttributeList takeOffAttributeList)
		{
			// These checks use exact, case-sensitive equality, unlike the public AddTakeOffSet, so
			// "Roof" and "roof" can coexist through this path. A clash throws before anything is
			// added.
			if (_items.Any(i => i.Name == name))
			{
				throw new ExpertEstimationException("Unable to {0} the take off set as another one has been created with the same name".FormatWith(actionName));
			}
			if (_items.Any(i => i.ReferenceName == referenceName))
			{
				throw new ExpertEstimationException("Unable to {0} the take off set as another one has been created with the same reference name".FormatWith(actionName));
			}

			var takeOffSet = new TakeOffSet(name, description, referenceName, takeOff, takeOffDefineList, takeOffAttributeList) { Id = id };
			_items.Add(takeOffSet);

			return takeOffSet;
		}

		public virtual void ChangeTakeOffSetName(Guid projectid, Guid takeOffSetId, string toName)
		{
			// The set being renamed is excluded, so renaming it to its current name passes. An
			// unknown takeOffSetId also passes the check and then changes nothing; reference-name
			// changes below follow the same rule.
			if(_items.Any(i => i.Name == toName && i.Id != takeOffSetId))
			{
				throw new ExpertEstimationException("The take off set name must be unique");
			}

			var takeOffSet = _items.SingleOrDefault(i => i.Id == takeOffSetId);
			if (takeOffSet != null)
			{
				takeOffSet.SetName(projectid, toName);
			}
		}

		public virtual void ChangeTakeOffSetReferenceName(Guid projectid, Guid takeOffSetId, string toReferenceName)
		{
			if(_items.Any(i => i.ReferenceName == toReferenceName && i.Id != takeOffSetId))
			{
				throw new ExpertEstimationException("The take off set reference name must be unique");
			}

			var takeOffSet = _items.SingleOrDefault(i => i.Id == takeOffSetId);
			if (takeOffSet != null)
			{
				takeOffSet.SetReferenceName(projectid, toReferenceName);
			}
		}

		public virtual ITakeOffSet[] DeleteTakeOffSets(Guid projectId, Guid[] takeOffSetIds)
		{
			// Null or empty input returns an empty array without raising facts, and so do Ids that
			// match nothing.
			if (takeOffSetIds == null || !takeOffSetIds.Any())
			{
				return new ITakeOffSet[] { };
			}

			// ToArray materialises the matches before removal, because removing from _items while
			// the Where query is still enumerating it would throw.
			var deleted = _items.Where(i => takeOffSetIds.Contains(i.Id)).ToArray();
			deleted.ForEach(i => _items.Remove(i));

			if (!deleted.Any())
			{
				return new ITakeOffSet[] { };
			}

			var result = deleted.Cast<ITakeOffSet>().ToArray();

			// The removal fact's flag tells whether any sets remain; for example, deleting both of
			// two sets passes false.
			DomainFacts.Raise(new TakeOffDefinesUpdated(projectId));
			DomainFacts.Raise(new TakeOffSetsRemoved(projectId, result, (_items.Count > 0)));

			return result;
		}
	}
}
