using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
    /// <summary>
    /// A way of organising and grouping resources.
    /// </summary>
    /// <seealso cref="Shard" />
    /// <seealso cref="IUpdatableShard" />
    [ProtoContract(Surrogate = typeof(ResourceFolderSurrogate))]
    public class ResourceFolder : Entity, IUpdatableResourceFolder
    {
        public ResourceFolder()
        {
        }

        /// <summary>
        /// Overload for callers that supply the id; all validation happens in the chained
        /// constructor.
        /// </summary>
        public ResourceFolder(Guid id, string name, Guid parentId,
            decimal? directMarginPercentage = null,
            decimal? overheadMarginPercentage = null,
            decimal? directEscalationMarginPercentage = null,
            decimal? overheadEscalationMarginPercentage = null)
            : this(name, parentId, directMarginPercentage, overheadMarginPercentage, directEscalationMarginPercentage, overheadEscalationMarginPercentage)
        {
            Id = id;
        }

        [JsonConstructor]
        public ResourceFolder(string name, Guid parentId,
            decimal? directMarginPercentage = null,
            decimal? overheadMarginPercentage = null,
            decimal? directEscalationMarginPercentage = null,
            decimal? overheadEscalationMarginPercentage = null)
        {
            // The name is validated before any property is set, so an empty name throws without
            // building a folder.
            ValidateName(name);
            Name = name;
            ParentId = parentId;
            DirectMarginPercentage = directMarginPercentage;
            OverheadMarginPercentage = overheadMarginPercentage;
            DirectEscalationMarginPercentage = directEscalationMarginPercentage;
            OverheadEscalationMarginPercentage = overheadEscalationMarginPercentage;
        }

        /// <summary>
        /// Gets the parent identifier.
        /// </summary>
        /// <value>
        /// The parent identifier.
        /// </value>
        [JsonProperty("PID")]
        public Guid ParentId { get; protected set; }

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
        /// Gets the default direct margin percentage.
        /// </summary>
        /// <value>
        /// The default direct margin percentage.
        /// </value>
        [JsonProperty("DMP")]
        public decimal? DirectMarginPercentage { get; protected set; }

        /// <summary>
        /// Gets the default overhead margin percentage.
        /// </summary>
        /// <value>
        /// The default overhead margin percentage.
        /// </value>
        [JsonProperty("OMP")]
        public decimal? OverheadMarginPercentage { get; protected set; }

        /// <summary>
        /// Gets the default direct escalation margin percentage.
        /// </summary>
        /// <value>
        /// The default direct escalation margin percentage.
        /// </value>
        [JsonProperty("DEMP")]
        public decimal? DirectEscalationMarginPercentage { get; protected set; }

        /// <summary>
        /// Gets the default overhead escalation margin percentage.
        /// </summary>
        /// <value>
        /// The default overhead escalation margin percentage.
        /// </value>
        [JsonProperty("OEMP")]
        public decimal? OverheadEscalationMarginPercentage { get; protected set; }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="name">The name.</param>
        public bool SetName(Guid projectId, string name)
        {
            // An unchanged name returns false without validation, so an existing name is never
            // re-checked.
            if (name == Name)
                return false;

            var oldValue = Name;

            ValidateName(name);
            Name = name;
            // Unlike resource setters, folder changes raise no shard event; only renames raise a
            // fact.
            DomainFacts.Raise(new ResourceFolderRenamed(projectId, this, oldValue));
            return true;
        }

        /// <summary>
        /// Sets the direct margin percentage.
        /// </summary>
        /// <param name="marginPercentage">The percentage.</param>
        public void SetDirectMarginPercentage(decimal? marginPercentage)
        {
            // Margin setters accept any value including null and raise no events; null leaves the
            // folder without a default.
            DirectMarginPercentage = marginPercentage;
        }

        /// <summary>
        /// Sets the overhead margin percentage.
        /// </summary>
        /// <param name="marginPercentage">The percentage.</param>
        public void SetOverheadMarginPercentage(decimal? marginPercentage)
        {
            OverheadMarginPercentage = marginPercentage;
        }

        /// <summary>
        /// Sets the direct escalation margin percentage.
        /// </summary>
        /// <param name="marginPercentage">The percentage.</param>
        public void SetDirectEscalationMarginPercentage(decimal? marginPercentage)
        {
            DirectEscalationMarginPercentage = marginPercentage;
        }

        /// <summary>
        /// Sets the overhead escalation margin percentage.
        /// </summary>
        /// <param name="marginPercentage">The percentage.</param>
        public void SetOverheadEscalationMarginPercentage(decimal? marginPercentage)
        {
            OverheadEscalationMarginPercentage = marginPercentage;
        }

        private void ValidateName(string name)
        {
            // Only null or empty is rejected; whitespace names and length are not checked here.
            if (name.IsNullOrEmpty())
                throw new ExpertEstimationException("Category Folder name cannot be empty.");
        }

        /// <summary>
        /// The parent is set without validation or events, so an id equal to the folder's own or an
        /// empty id is accepted.
        /// </summary>
        public void SetParentId(Guid id)
        {
            ParentId = id;
        }
    }
}
