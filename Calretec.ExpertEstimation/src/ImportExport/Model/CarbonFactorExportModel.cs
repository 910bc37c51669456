/*
 * Serializable copy of a carbon factor that implements ICarbonFactor itself, so it can be used
 * wherever that interface is expected; From builds one from any ICarbonFactor.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="ICarbonFactor"/>.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CarbonFactor", Namespace = "http://estimation.example/ExpertEstimation")]
    public sealed class CarbonFactorExportModel : ICarbonFactor
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public string Grouping { get; set; }

        /// <summary>
        /// Copies the id and the four string properties by assignment; item must be non-null.
        /// </summary>
        public static CarbonFactorExportModel From(ICarbonFactor item)
        {
            return new CarbonFactorExportModel
            {
                Id = item.Id,
                Name = item.Name,
                Description = item.Description,
                Grouping = item.Grouping,
                Unit = item.Unit
            };
        }
    }
}
