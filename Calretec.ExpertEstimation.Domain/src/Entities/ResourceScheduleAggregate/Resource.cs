using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
    /// <summary>
    /// Abstract parent class for specific types of resources.
    /// </summary>
    public abstract class Resource : Entity, IUpdatableResource
    {
        public abstract bool SetState(Guid projectId, ResourceState state);

        /// <summary>
        /// UserColumnValues is initialised here but the other constructors assign the caller's
        /// dictionary as given, which may be null.
        /// </summary>
        protected Resource()
        {
            UserColumnValues = new Dictionary<Guid, string>();
        }

        protected Resource(string name,
            ResourceType resourceType,
            Guid folderId,
            ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues) : base()
        {
            // A null or empty name is rejected at construction; SetName additionally rejects
            // whitespace and names over 255 characters.
            if (name.IsNullOrEmpty())
                throw new ExpertEstimationException("Resources can not be created without a Name");

            FolderId = folderId;
            // Unit is never null after construction; the longer constructor and SetUnit also map
            // null to an empty string.
            Unit = string.Empty;
            Name = name;
            ResourceType = resourceType;
            ProjectSource = projectSource;
            UserColumnValues = userColumnValues;
        }

        protected Resource(string name,
            ResourceType resourceType,
            Guid folderId,
            string description,
            string unit,
            ResourceState state,
            string automaticFormula,
            ProjectSource projectSource,
            Dictionary<Guid, string> userColumnValues)
            : this(name, resourceType, folderId, projectSource, userColumnValues)
        {
            Description = description;
            AutomaticFormula = automaticFormula;
            Unit = unit ?? string.Empty;
            State = state;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [Required]
        [JsonProperty("N")]
        public string Name { get; protected set; }

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        [JsonProperty("C")]
        public string Code { get; protected set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [JsonProperty("D")]
        public string Description { get; protected set; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        [JsonProperty("U")]
        public string Unit { get; protected set; }

        /// <summary>
        /// Gets the type of the resource.
        /// </summary>
        /// <value>
        /// The type of the resource.
        /// </value>
        [JsonProperty("RT")]
        public ResourceType ResourceType { get; protected set; }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        [JsonProperty("RS")]
        public ResourceState State { get; protected set; }

        /// <summary>
        /// Gets the automatic formula.
        /// </summary>
        /// <value>
        /// The automatic formula.
        /// </value>
        [JsonProperty("AF")]
        public string AutomaticFormula { get; protected set; }

        /// <summary>
        /// Gets the folder ID.
        /// </summary>
        /// <value>
        /// The folder ID.
        /// </value>
        [JsonProperty("FID")]
        public Guid FolderId { get; protected set; }

        /// <summary>
        /// Gets the project source.
        /// </summary>
        [JsonProperty("PS")]
        public ProjectSource ProjectSource { get; private set; }

        [JsonProperty("UCV")]
        public Dictionary<Guid, string> UserColumnValues { get; protected set; }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="name">The name.</param>
        public bool SetName(Guid projectId, string name)
        {
            if (name == Name)
                return false;

            // The old name is captured before validation so the rename fact can report it;
            // validation failures throw and leave Name unchanged.
            var oldValue = Name;

            if (string.IsNullOrWhiteSpace(name))
                throw new ExpertEstimationException("Resource name cannot be empty.");

            if (name.Length > 255)
                throw new ExpertEstimationException("Resource name cannot be longer than 255 characters.");

            Name = name;
            // This setter raises the rename fact before the shard event, the reverse of the other
            // setters.
            DomainFacts.Raise(new ResourceRenamed(projectId, this, oldValue));
            RaiseShardChanged();
            return true;
        }

        protected void RaiseShardChanged()
        {
            DomainFacts.Raise(new ShardChanged(this));
        }

        /// <summary>
        /// Sets the code.
        /// </summary>
        /// <param name="code">The code.</param>
        public bool SetCode(string code)
        {
            if (code == Code)
                return false;

            // A null code is allowed and clears the code; only over-long codes throw.
            if (code?.Length > 255)
                throw new ExpertEstimationException("Resource code cannot be longer than 255 characters.");
            
            Code = code;
            RaiseShardChanged();
            return true;
        }

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="description">The description.</param>
        public bool SetDescription(string description)
        {
            if (description == Description)
                return false;

            Description = description;
            RaiseShardChanged();
            return true;
        }

        /// <summary>
        /// Sets the automatic formula.
        /// </summary>
        /// <param name="formula">The automatic formula.</param>
        public bool SetAutomaticFormula(string formula)
        {
            if (AutomaticFormula == formula)
                return false;

            AutomaticFormula = formula;
            RaiseShardChanged();
            return true;
        }

        /// <summary>
        /// Sets the unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        public bool SetUnit(Guid projectId, string unit)
        {
            // Null is normalised to an empty string before comparing, so setting null on an empty
            // unit reports no change.
            if (unit == null)
                unit = string.Empty;

            if (unit == Unit)
                return false;

            var oldUnit = Unit;
            Unit = unit;
            RaiseShardChanged();
            DomainFacts.Raise(new ResourceUnitChanged(projectId, this, oldUnit));
            return true;
        }

        /// <summary>
        /// Sets the type of the resource.
        /// </summary>
        /// <param name="resourceType">Type of the resource.</param>
        public bool SetResourceTypeId(Guid projectId, ResourceType resourceType, Guid resourceFolderId)
        {
            // The folder only moves when the type changes; an unchanged type returns false even if
            // a different folder id is passed.
            if (ResourceType == resourceType)
                return false;

            var oldType = ResourceType;
            ResourceType = resourceType;
            // SetFolderId raises its own shard and folder facts, so a type change with a new
            // folder raises two shard events.
            SetFolderId(projectId, resourceFolderId);
            RaiseShardChanged();
            DomainFacts.Raise(new ResourceTypeChanged(projectId, this, oldType));
            return true;
        }

        /// <summary>
        /// Sets the folder id.
        /// </summary>
        /// <param name="resourceFolderId">The resource folder identifier.</param>
        public bool SetFolderId(Guid projectId, Guid resourceFolderId)
        {
            if (FolderId == resourceFolderId)
                return false;

            var oldFolderId = FolderId;

            FolderId = resourceFolderId;

            RaiseShardChanged();

            DomainFacts.Raise(new AllocatedResourceFolderIdChanged(projectId, this, oldFolderId));

            return true;
        }

        /// <summary>
        /// Sets source property
        /// </summary>
        public bool SetProjectSource(Guid projectId, ProjectSource projectSource)
        {
            if (ProjectSource == projectSource)
                return false;

            ProjectSource = projectSource;
            RaiseShardChanged();

            DomainFacts.Raise(new ResourceProjectSourceChanged(projectId, this));
            return true;
        }

        public bool UpdateUserColumnValues(Guid projectId, Dictionary<Guid, string> userColumnValues)
        {
            // With no loaded user columns nothing is updated and false is returned.
            if (UserColumnValues == null || UserColumnValues.Count == 0)
                return false; // If no user columns are loaded, nothing should be updated

            var oldValues = UserColumnValues.ToDictionary(k => k.Key, v => v.Value);

            // Only keys already present are overwritten; unknown keys in the input are ignored and
            // never added.
            foreach (var kv in userColumnValues)
            {
                if (UserColumnValues.ContainsKey(kv.Key))
                    UserColumnValues[kv.Key] = kv.Value;
            }

            // Both events are raised even if no value actually changed; the fact carries a
            // snapshot of the values before the update.
            DomainFacts.Raise(new ResourceUserColumnValuesChanged(projectId, this, oldValues));
            DomainFacts.Raise(new ShardChanged(this));

            return true;
        }
    }
}
