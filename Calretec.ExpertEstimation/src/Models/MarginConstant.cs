/*
 * Immutable, sealed description of a margin constant: its id, name, an integer Order and whether
 * it is on by default. Nothing can change it after construction.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Models
{
    public sealed class MarginConstant : IHaveIdAndName
    {
        public Guid Id { get; }
        public string Name { get; }
        public int Order { get; }
        public bool EnabledByDefault { get; }

        public MarginConstant(
            Guid id,
            string name,
            int order,
            bool enabledByDefault)
        {
            Id = id;
            Name = name;
            Order = order;
            EnabledByDefault = enabledByDefault;
        }
    }
}
