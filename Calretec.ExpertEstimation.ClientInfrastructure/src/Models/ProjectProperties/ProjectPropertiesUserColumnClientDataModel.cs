/*
 * The shared base for user-defined column settings: id, name, description and reference, all
 * settable. Subclasses only supply UserColumnType, which is abstract here, so resource and
 * schedule columns differ only in that value.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public abstract class ProjectPropertiesUserColumnClientDataModel
    {
        protected ProjectPropertiesUserColumnClientDataModel(Guid id, string name, string description, string reference)
        {
            Id = id;
            Name = name;
            Description = description;
            Reference = reference;
        }

        public Guid Id { get; set; }

        public abstract UserColumnType UserColumnType { get; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Reference { get; set; }
    }
}
