/*
 * Holds one carbon factor's value within a profile, keyed by that factor's Guid, and built from an
 * id, a DTO, or an id and value pair. Value changes only through Update or SetValue, and the
 * linked factor model stays null until SetFactorDataModel is called.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles
{
    public sealed class CarbonProfileFactorValueDataModel : ICarbonProfileFactorValue, IGetPersisted
    {
        /// <summary>
        /// Value starts null here.
        /// </summary>
        public CarbonProfileFactorValueDataModel(Guid id)
        {
            Id = id;
        }

        public CarbonProfileFactorValueDataModel(CarbonProfileFactorValueDto dto)
        {
            Id = dto.CarbonFactorId;
            Value = dto.Value;
        }

        public CarbonProfileFactorValueDataModel(Guid carbonFactorId, decimal? value)
        {
            Id = carbonFactorId;
            Value = value;
        }

        public Guid Id { get; }


        /// <summary>
        /// The interface's factor id is the same Guid as Id.
        /// </summary>
        Guid ICarbonProfileFactorValue.CarbonFactorId => Id;


        public decimal? Value { get; private set; }


        public void SetFactorDataModel(CarbonFactorDataModel carbonFactorDataModel)
        {
            CarbonFactorDataModel = carbonFactorDataModel;
        }

        public CarbonFactorDataModel CarbonFactorDataModel { get; private set; }

        /// <summary>
        /// Copies only Value and ignores the DTO's CarbonFactorId, so Id stays unchanged.
        /// </summary>
        public void Update(CarbonProfileFactorValueDto dto)
        {
            Value = dto.Value;
        }

        public void SetValue(decimal? value)
        {
            Value = value;
        }
    }
}
