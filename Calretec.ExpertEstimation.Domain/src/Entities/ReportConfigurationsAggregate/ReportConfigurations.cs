/*
 * Holds the system-wide list of report configurations as one aggregate. Configurations are added
 * one at a time and removed in batches by id, and the removal reports which ids it actually found.
 */
using ProtoBuf;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate
{
    [ProtoContract(Surrogate = typeof(ReportConfigurationsSurrogate))]
    public class ReportConfigurations : Aggregate, ISystemAggregate, IGetPersisted
    {
        /// <summary>
        /// A fixed id, so every instance made by the parameterless constructor carries the same
        /// aggregate id.
        /// </summary>
        internal static readonly Guid KnownId = new Guid("2CB49FE7-5C7A-43B5-9804-61712C462B4A");

        public ReportConfigurations()
        {
            Id = KnownId;
            SchemaVersion = 1;
            _configurations = new List<ReportConfiguration>();
        }

        private readonly List<ReportConfiguration> _configurations;

        [JsonConstructor]
        public ReportConfigurations(List<ReportConfiguration> reportConfigurations, int schemaVersion = 1)
        {
            // The given list is kept by reference, not copied, so the caller and the aggregate
            // share it; null gives an empty list.
            _configurations = reportConfigurations ?? new List<ReportConfiguration>();
            SchemaVersion = schemaVersion;
        }

        public IEnumerable<ReportConfiguration> Configurations => _configurations;

        public int SchemaVersion { get; set; }

        public void AddConfiguration(ReportConfiguration configuration)
        {
            // There is no duplicate check, so adding a configuration whose Id is already present
            // keeps both.
            _configurations.Add(configuration);
        }

        /// <summary>
        /// Removes the specified configurations from the collection.
        /// Those successfully removed have their Guid returned.
        /// </summary>
        /// <param name="ids">The ids if configurations to remove from the collection.</param>
        /// <returns>Those successfully removed have their Guid returned.</returns>
        public Guid[] RemoveConfigurations(Guid[] ids)
        {
            // A null or empty id array returns at once without touching the list.
            if (ids == null || !ids.Any())
            {
                return Array.Empty<Guid>();
            }

            // ToArray takes a snapshot before any removal, because removing from _configurations
            // while the Where query is still enumerating it would throw InvalidOperationException.
            var removed = _configurations.Where(i => ids.Contains(i.Id)).ToArray();

            removed.ForEach(i => _configurations.Remove(i));

            // For example, with list [A, B, C] and ids [A, D], A is removed and [A] is returned. D
            // is absent, so it is not returned, and when nothing matches an empty array comes
            // back.
            return !removed.Any() ? Array.Empty<Guid>() : removed.Select(i => i.Id).ToArray();
        }
    }
}
