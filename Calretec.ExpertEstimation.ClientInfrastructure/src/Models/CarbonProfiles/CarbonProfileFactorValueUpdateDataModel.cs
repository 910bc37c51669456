/*
 * Holds an editable value for one carbon factor together with its id and name. ToDto sends only
 * the id and the value, so the name does not reach the DTO.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles
{
    public sealed class CarbonProfileFactorValueUpdateDataModel
    {
        public CarbonProfileFactorValueUpdateDataModel(Guid carbonFactorId, string factorName, decimal? value)
        {
            Id = carbonFactorId;
            FactorName = factorName;
            Value = value;
        }

        public Guid Id { get; }

        public string FactorName { get; }

        public decimal? Value { get; set; }

        public CarbonProfileFactorValueDto ToDto()
        {
            return new CarbonProfileFactorValueDto(Id, Value);
        }
    }
}
