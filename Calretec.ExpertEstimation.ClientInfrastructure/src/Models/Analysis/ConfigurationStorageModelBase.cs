/*
 * Shared base for saved view configurations: an identifier, a name, an active flag, a version
 * number and a grid layout string, exposed through the version and identity interfaces.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Database;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis
{
    public abstract class ConfigurationStorageModelBase : IVersionable, IIdentifiable
    {
        public int Version { get; set; }

        public string GridLayout { get; set; }

        public Guid Id { get; set; }

        public bool IsActive { get; set; }

        public string Name { get; set; }
    }
}
