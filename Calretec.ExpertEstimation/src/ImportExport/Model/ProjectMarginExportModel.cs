/*
 * Export form of a project margin that also implements IProjectMargin, so it can be passed to code
 * expecting that interface. Two factory methods build it: one copies all six values from any
 * existing margin, and the other combines a MarginConstant's identity with a percentage,
 * calculation type and enabled state supplied by the caller.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectMargin", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public sealed class ProjectMarginExportModel : IProjectMargin
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Percentage { get; set; }

        [DataMember]
        public MarginCalculationType CalculationType { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public int Order { get; set; }
        
        /// <summary>
        /// A null margin throws NullReferenceException at the first member read.
        /// </summary>
        public static ProjectMarginExportModel Create(IProjectMargin margin)
        {
            return new ProjectMarginExportModel
            {
                Id = margin.Id,
                Name = margin.Name,
                Enabled = margin.Enabled,
                CalculationType = margin.CalculationType,
                Percentage = margin.Percentage,
                Order = margin.Order
            };
        }

        /// <summary>
        /// Id, Name and Order come from the constant, value becomes Percentage, and isApplied
        /// becomes Enabled.
        /// </summary>
        public static ProjectMarginExportModel Create(MarginConstant margin, decimal value,
            MarginCalculationType type, bool isApplied)
        {
            return new ProjectMarginExportModel
            {
                Id = margin.Id,
                Name = margin.Name,
                Percentage = value,
                CalculationType = type,
                Enabled = isApplied,
                Order = margin.Order
            };
        }
      }
}
