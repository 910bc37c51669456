/*
 * Copies any IProjectMarginBase into a mutable margin model holding its id, name, enabled flag and
 * order. The generic Create maps an array element by element through the single-item Create,
 * keeping input order; an empty array gives an empty array.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public sealed class ProjectPropertiesMarginDataModel : IProjectMarginBase
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public int Order { get; set; }

        public ProjectPropertiesMarginDataModel(Guid id, string name, bool enabled, int order)
        {
            Id = id;
            Name = name;
            Enabled = enabled;
            Order = order;
        }

        /// <summary>
        /// T lets an array of any concrete margin type be passed in directly.
        /// </summary>
        public static ProjectPropertiesMarginDataModel[] Create<T>(T[] margins) where T : IProjectMarginBase
        {
            return margins.Select(item => Create(item)).ToArray();
        }

        public static ProjectPropertiesMarginDataModel Create(IProjectMarginBase margin)
        {
            return new ProjectPropertiesMarginDataModel(margin.Id, margin.Name, margin.Enabled, margin.Order);
        }

    }
}
