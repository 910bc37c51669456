/*
 * System aggregate that owns NodeSecurityConfiguration items through IShardOwner and exposes them
 * as a sequence that can be added to, updated and removed from by id.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    public interface INodeSecurityConfigurations : IShardOwner<NodeSecurityConfiguration>, ISystemAggregate
    {
        /// <summary>
        /// One call covers both insert and replace, so callers need no separate existence check.
        /// </summary>
        void AddOrUpdateConfiguration(NodeSecurityConfiguration newConfiguration);
        void RemoveConfiguration(Guid id);
        IEnumerable<NodeSecurityConfiguration> SecurityConfigurations { get; }
    }
}
