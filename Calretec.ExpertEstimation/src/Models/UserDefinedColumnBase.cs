/*
 * Abstract base for user-defined columns that keeps an identifier, name, description and
 * reference, each set only by a constructor and read-only afterwards.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Models
{
    public abstract class UserDefinedColumnBase : IUserDefinedColumn
    {
        /// <summary>
        /// Leaves Id as Guid.Empty and the three text properties null.
        /// </summary>
        protected UserDefinedColumnBase()
        {
        }

        protected UserDefinedColumnBase(Guid id)
        {
            this.Id = id;
        }

        /// <summary>
        /// Chains to the Guid constructor, so Id is assigned there.
        /// </summary>
        protected UserDefinedColumnBase(Guid id, string name, string description, string reference) : this(id)
        {
            this.Description = description;
            this.Name = name;
            this.Reference = reference;
        }

        public Guid Id { get; }
        public string Description { get; }

        public string Name { get; }
        public string Reference { get; }
    }
}
