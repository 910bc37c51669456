/*
 * Keeps a list of named decimal values and syncs it with a new name-to-value map.
 * ReplaceNamedCellDefines compares the map with the current items by name, then updates, adds and
 * removes items in place. It then raises one fact that lists the three groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.NamedCellDefines;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate
{
	[ProtoContract(Surrogate = typeof(NamedCellDefineListSurrogate))]
	public class NamedCellDefineList
		: INamedCellDefineList
	{
	    private readonly List<NamedCellDefine> _items;

        public NamedCellDefineList()
		{
		    _items = new List<NamedCellDefine>();
		}

		[JsonConstructor]
		public NamedCellDefineList(IEnumerable<NamedCellDefine> items)
		{
		    // A null items argument makes the List constructor throw ArgumentNullException.
		    _items = new List<NamedCellDefine>(items);
		}

	    public IEnumerable<NamedCellDefine> Items => _items;

	    public void ReplaceNamedCellDefines(Guid projectId, Guid attachmentId, Dictionary<string, decimal> newDefines)
		{
		    // Built before any item is added, so the removal step sees only the original items and
		    // cannot drop new ones. Duplicate names in _items make ToDictionary throw.
		    var existingItemLookup = this._items.ToDictionary(i => i.Name);

		    var itemsAdded = new List<NamedCellDefine>();
		    var itemsRemoved = new List<NamedCellDefine>();
		    var itemsUpdated = new List<NamedCellDefine>();

		    // Example: current {A:1, B:2} with new {A:5, C:3} sets A to 5, adds C and removes B.
		    // Names must match exactly, case included.
		    newDefines.Keys.Intersect(existingItemLookup.Keys).Where(item => existingItemLookup[item].Value != newDefines[item]).ForEach(item =>
		    {
		        existingItemLookup[item].Value = newDefines[item];
		        itemsUpdated.Add(existingItemLookup[item]);
		    });

		    newDefines.Keys.Except(existingItemLookup.Keys).ForEach(item =>
		    {
		        var newDefine = new NamedCellDefine(item, newDefines[item]);
		        itemsAdded.Add(newDefine);
		        _items.Add(newDefine);
		    });

		    existingItemLookup.Keys.Except(newDefines.Keys).ForEach(item =>
		    {
		        var namedDefine = existingItemLookup[item];
		        itemsRemoved.Add(namedDefine);
		        _items.Remove(namedDefine);
		    });

		    // The fact is raised even when all three arrays are empty.
		    DomainFacts.Raise(new NamedCellUpdated(projectId, attachmentId, itemsAdded.ToArray(), itemsRemoved.ToArray(), itemsUpdated.ToArray()));
		}
	}
}
