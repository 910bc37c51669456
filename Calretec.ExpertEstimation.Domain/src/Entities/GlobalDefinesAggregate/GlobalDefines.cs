/*
 * Owns a project's list of global defines and enforces unique names when they are added. Added
 * defines are built from DTOs, and removals take GlobalDefine instances. LockId and Version come
 * from persistence when the object is rehydrated; a version bump raises a domain fact carrying the
 * new version. Items exposes the live list, so callers see later additions and removals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate
{
    [ProtoContract(Surrogate = typeof(GlobalDefinesSurrogate))]
    public class GlobalDefines : OneToOneAggregateOfAProject, IGetPersisted
    {
        private readonly List<GlobalDefine> _items;

        /// <summary>
        /// The serializer path leaves LockId as Guid.Empty; only the projectId constructor creates
        /// one.
        /// </summary>
        public GlobalDefines() 
        {
            _items = new List<GlobalDefine>();
        }
        
        public GlobalDefines(Guid projectId)
            : base(projectId)
        {
            _items = new List<GlobalDefine>();

            LockId = Guid.NewGuid();
        }
        
        /// <summary>
        /// Chains to the projectId constructor, then overwrites its freshly generated LockId with
        /// the stored one, and restores Version. Null items gives an empty list.
        /// </summary>
        [JsonConstructor]
        public GlobalDefines(Guid projectId, Guid lockId, IEnumerable<GlobalDefine> items, int version)
            : this (projectId)
        {
            LockId = lockId;
            Version = version;

            if (items != null)
            {
                _items.AddRange(items);
            }
        }
    
        public Guid LockId { get; private set; }
        public IEnumerable<GlobalDefine> Items => _items;

        public override void IncrementVersion()
        {
            base.IncrementVersion();

            // Raised after the base increment, so the fact carries the new Version number.
            DomainFacts.Raise(new GlobalDefinesVersionChangedFact(Id, Version));
        }

        public GlobalDefine[] AddGlobalDefines(IEnumerable<GlobalDefineDto> newDefineDtos)
        {
            // An empty DTO id gets a new Guid. ToArray runs every add at once; if the third name
            // is a duplicate, the exception leaves the first two already in the list.
            return newDefineDtos.Select(gd => AddGlobalDefine(gd.Id  == Guid.Empty ? Guid.NewGuid() : gd.Id, gd.Name, gd.Value, gd.Description, gd.Reference, gd.Category, gd.SpreadsheetId, gd.SpreadsheetNamedReference, gd.SortOrder)).ToArray();
        }
        
        private GlobalDefine AddGlobalDefine(Guid id, string resolvedName, decimal value, string description, string reference, string category, Guid spreadsheetId, string spreadsheetNamedReference, int sortOrder)
        {
            // Checks against defines already present, including earlier ones from the same batch,
            // so two DTOs named "Rate" fail on the second.
            if (_items.Any(gd => gd.Name == resolvedName))
            {
                throw new ExpertEstimationException("Global defines must have a unique name");
            }

            var globalDefine = new GlobalDefine(id, resolvedName, description, reference, category, value, spreadsheetId, spreadsheetNamedReference, sortOrder);
            _items.Add(globalDefine);
            
            return globalDefine;
        }
        
        /// <summary>
        /// Entries not found in the list are ignored, and the input array is returned unchanged
        /// whether or not anything was removed.
        /// </summary>
        public GlobalDefine[] RemoveGlobalDefines(GlobalDefine[] globalDefines)
        {
            foreach (var globalDefine in globalDefines)
            {
                _items.Remove(globalDefine);
            }

            return globalDefines;
        }
    }
}
