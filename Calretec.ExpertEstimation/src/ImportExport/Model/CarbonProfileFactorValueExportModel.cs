/*
 * Serializable pair of a carbon factor id and an optional value, implementing
 * ICarbonProfileFactorValue; CarbonProfileExportModel.From builds one of these for each of its
 * factor values.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="ICarbonProfileFactorValue"/>.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CarbonProfileFactorValue", Namespace = "http://estimation.example/ExpertEstimation")]
    public sealed class CarbonProfileFactorValueExportModel : ICarbonProfileFactorValue
    {
        [DataMember]
        public Guid CarbonFactorId { get; set; }

        /// <summary>
        /// Null means no value was given; From copies it unchanged.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }

        /// <summary>
        /// Creates an instance of a <see cref="CarbonProfileFactorValueExportModel"/>
        /// wrapping the factor properties.
        /// </summary>
        public static CarbonProfileFactorValueExportModel From(ICarbonProfileFactorValue item)
        {
            return new CarbonProfileFactorValueExportModel
            {
                CarbonFactorId = item.CarbonFactorId,
                Value = item.Value,
            };
        }
    }
}
