/*
 * Models a named carbon profile that maps carbon factor ids to per-factor values. Every
 * constructor and SetName run ValidateName. Each Set method returns early when the value is
 * unchanged. Otherwise it stores the new value and raises a ShardChanged fact followed by a
 * CarbonProfileFieldChanged fact that carries the project id, the field and the new value.
 * SyncFactorValues merges incoming factor values into the dictionary. RemoveFactorValue drops one
 * entry and raises only ShardChanged.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate
{
    [ProtoContract(Surrogate = typeof(CarbonProfileSurrogate))]
    public sealed class CarbonProfile : Entity, ICarbonProfile
    {
        /// <summary>
        /// Keyed by CarbonFactorId, so a profile holds at most one value per factor.
        /// </summary>
        private readonly Dictionary<Guid, ICarbonProfileFactorValue> _factorValues = new Dictionary<Guid, ICarbonProfileFactorValue>();

        private CarbonProfile() : base(Guid.NewGuid())
        { }
        public CarbonProfile(Guid id, string name) : this(id, name, string.Empty, string.Empty, string.Empty, string.Empty)
        { }
        /// <summary>
        /// Fields are assigned before validation, so an invalid name throws from the constructor
        /// and no instance is returned.
        /// </summary>
        public CarbonProfile(Guid id, string name, string description, string unit, string category, string notes) : base(id)
        {
            Name        = name;
            Description = description;
            Category    = category;
            Notes       = notes;
            Unit = unit;

            ValidateName(name);
        }
        public CarbonProfile(Guid id, string name, string description, string unit, string category, string notes,
                             IReadOnlyCollection<ICarbonProfileFactorValue> factorValues) : base(id)
        {
            Name        = name;
            Description = description;
            Category    = category;
            Notes       = notes;
            Unit = unit;

            // Replaces the empty initial dictionary with one built from the supplied values, keyed
            // by each value's CarbonFactorId.
            _factorValues = factorValues.ToDictionaryWithCapacity(item => item.CarbonFactorId);

            ValidateName(name);
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string Category { get; private set; }

        public string Notes { get; private set; }

        public string Unit { get; private set; }

        public IReadOnlyDictionary<Guid, ICarbonProfileFactorValue> FactorValues { get => _factorValues; }


        /// <summary>
        /// The equality check comes before validation, so setting the current name again neither
        /// revalidates nor raises facts. A new name is validated before it is assigned, so a
        /// rejected name leaves the profile unchanged.
        /// </summary>
        public void SetName(Guid projectId, string name)
        {
            if (Name == name)
                return;

            ValidateName(name);

            Name = name;

            DomainFacts.Raise<ShardChanged>(new ShardChanged(this));
            DomainFacts.Raise<CarbonProfileFieldChanged>(new CarbonProfileFieldChanged(projectId, this, CarbonProfileField.Name, name));
        }

        /// <summary>
        /// Null, empty or whitespace-only names fail the first check. A 100-character name passes,
        /// but a 101-character one fails. Any name containing ';', such as "A;B", is rejected.
        /// </summary>
        private void ValidateName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Name cannot be empty.");

            if (name.Length > 100)
                throw new ArgumentException($"{nameof(Name)} cannot exceed {100} characters in length.");

            if (name.Contains(";"))
                throw new ArgumentException("Name cannot contain the semi colon character.");
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description)
                return;

            Description = description;

            DomainFacts.Raise<ShardChanged>(new ShardChanged(this));
            DomainFacts.Raise<CarbonProfileFieldChanged>(new CarbonProfileFieldChanged(projectId, this, CarbonProfileField.Description, description));
        }

        public void SetCategory(Guid projectId, string category)
        {
            if (Category == category)
                return;

            Category = category;

            DomainFacts.Raise<ShardChanged>(new ShardChanged(this));
            DomainFacts.Raise<CarbonProfileFieldChanged>(new CarbonProfileFieldChanged(projectId, this, CarbonProfileField.Category, category));
        }

        public void SetNotes(Guid projectId, string notes)
        {
            if (Notes == notes)
                return;

            Notes = notes;

            DomainFacts.Raise<ShardChanged>(new ShardChanged(this));
            DomainFacts.Raise<CarbonProfileFieldChanged>(new CarbonProfileFieldChanged(projectId, this, CarbonProfileField.Notes, notes));
        }

        public void SetUnit(Guid projectId, string unit)
        {
            if (Unit == unit)
                return;


            Unit = unit;

            DomainFacts.Raise<ShardChanged>(new ShardChanged(this));
            DomainFacts.Raise<CarbonProfileFieldChanged>(new CarbonProfileFieldChanged(projectId, this, CarbonProfileField.Unit, unit));
        }

        /// <summary>
        /// Only adds or updates entries. Factors already held but absent from the input are kept. A
        /// new factor is stored as the given object. An existing entry must be a
        /// CarbonProfileFactorValue, or the cast throws. Both facts are raised after the loop even
        /// when no value changed, and the field fact carries the whole input collection.
        /// </summary>
        public void SyncFactorValues(Guid projectId, IReadOnlyCollection<ICarbonProfileFactorValue> factors)
        {
            if (factors == null)
                throw new ArgumentNullException(nameof(factors));

            foreach (ICarbonProfileFactorValue factor in factors)
                if (_factorValues.TryGetValue(factor.CarbonFactorId, out ICarbonProfileFactorValue existing))
                    ((CarbonProfileFactorValue)existing).UpdateValue(factor.Value);
                else
                    _factorValues.Add(factor.CarbonFactorId, factor);

            DomainFacts.Raise<ShardChanged>(new ShardChanged(this));
            DomainFacts.Raise<CarbonProfileFieldChanged>(new CarbonProfileFieldChanged(projectId, this, CarbonProfileField.Factors, factors));
        }

        /// <summary>
        /// Removing an id that is not present leaves the dictionary unchanged, but ShardChanged is
        /// still raised.
        /// </summary>
        public void RemoveFactorValue(Guid projectId, Guid carbonFactorId)
        {
            _factorValues.Remove(carbonFactorId);

            DomainFacts.Raise<ShardChanged>(new ShardChanged(this));
        }
    }
}
