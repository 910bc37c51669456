/*
 * Serializable copy of a carbon profile together with its factor values. From takes only the
 * Values of the source's FactorValues, so any keys are dropped; each value still keeps its own
 * CarbonFactorId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="ICarbonProfile"/>.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CarbonProfile", Namespace = "http://estimation.example/ExpertEstimation")]
    public sealed class CarbonProfileExportModel : ICarbonProfileBase
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public string Category { get; set; }

        /// <summary>
        /// Declared as ICollection, but From assigns an array, which is fixed size: calling Add on
        /// that result throws.
        /// </summary>
        [DataMember]
        public ICollection<CarbonProfileFactorValueExportModel> FactorValues { get; set; }

        public static CarbonProfileExportModel From(ICarbonProfile item)
        {
            var factorValues = item.FactorValues.Values
                .Select(CarbonProfileFactorValueExportModel.From)
                .ToArray();

            return new CarbonProfileExportModel
            {
                Id = item.Id,
                Name = item.Name,
                Description = item.Description,
                Category = item.Category,
                Notes = item.Notes,
                Unit = item.Unit,
                FactorValues = factorValues
            };
        }
    }
}
