/*
 * Keeps a list of take-off defines whose names are unique ignoring case on add. Each public change
 * raises an added or removed domain fact carrying the project id. RemoveAllTakeOffDefines clears
 * the list without raising any fact and can only be called inside the assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines
{
	[ProtoContract(Surrogate = typeof (TakeOffDefineListSurrogate))]
	public class TakeOffDefineList : ITakeOffDefineList, IGetPersisted
	{
		private readonly List<TakeOffDefine> _items;

		public TakeOffDefineList()
		{
			_items = new List<TakeOffDefine>();
		}

		[JsonConstructor]
		public TakeOffDefineList(IEnumerable<TakeOffDefine> items)
		{
			_items = new List<TakeOffDefine>(items);
		}

		public IEnumerable<ITakeOffDefine> Items
		{
			get { return _items; }
		}

		public TakeOffDefine AddTakeOffDefine(Guid projectId, string resolvedName, string description)
		{
			// Uniqueness is checked with OrdinalIgnoreCase, so adding "Area" when "AREA" already
			// exists throws.
			if (_items.Any(td => td.Name.Equals(resolvedName, StringComparison.OrdinalIgnoreCase)))
			{
				throw new ExpertEstimationException("Take Off defines must have a unique name");
			}

			var takeOffDefine = new TakeOffDefine(resolvedName, description);
			_items.Add(takeOffDefine);
			DomainFacts.Raise(new TakeOffDefinesAdded(projectId, new[] { takeOffDefine }));

			return takeOffDefine;
		}

		internal void RemoveAllTakeOffDefines()
		{
			_items.Clear();
		}

		public TakeOffDefine[] RemoveTakeOffDefines(Guid projectId, TakeOffDefine[] takeOffDefines)
		{
			_items.RemoveRange(takeOffDefines);
			DomainFacts.Raise(new TakeOffDefinesRemoved(projectId, takeOffDefines));
			return takeOffDefines;
		}

		public void RemoveTakeOffDefineByName(Guid projectId, string name)
		{
			// This lookup is exact and case-sensitive, unlike the add check, so removing "area"
			// does not find "Area" and returns without a fact. SingleOrDefault throws if two items
			// share the exact name.
			var td = _items.SingleOrDefault(d => d.Name == name);
			if (td == null)
			{
				return;
			}

			_items.Remove(td);
			DomainFacts.Raise(new TakeOffDefinesRemoved(projectId, new[] { td }));
		}
	}
}
