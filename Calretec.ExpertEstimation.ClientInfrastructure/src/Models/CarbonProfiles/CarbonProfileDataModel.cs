/*
 * Client-side copy of a carbon profile, built from its DTO with a dictionary of factor values
 * keyed by carbon factor id. Server responses to field edits are applied through
 * UpdateItemsDetails, and factor definitions are attached with PopulateFactors. The ids of
 * resources that use the profile are tracked in a set.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles
{
    public sealed class CarbonProfileDataModel : ICarbonProfileBase
    {
        private readonly HashSet<Guid> _resourceAllocations = new HashSet<Guid>();

        public CarbonProfileDataModel(CarbonProfileDto dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            Description = dto.Description;
            Category = dto.Category;
            Notes = dto.Notes;
            Unit = dto.Unit;
            // With no incoming values, a capacity of 5 is reserved; otherwise the dictionary is
            // sized to the array.
            Factors = dto.FactorValues == null
                ? new Dictionary<Guid, CarbonProfileFactorValueDataModel>(5)
                : new Dictionary<Guid, CarbonProfileFactorValueDataModel>(dto.FactorValues.Length);

            if (dto.FactorValues == null)
                return;

            // Dictionary.Add throws if two values share a CarbonFactorId.
            foreach (var factor in dto.FactorValues)
                Factors.Add(factor.CarbonFactorId, new CarbonProfileFactorValueDataModel(factor));
        }

        public Guid Id { get; }

        public string Name { get; set;  }

        public string Description { get;  set;  }

        public string Unit { get;  set; }

        public string Category { get;  set; }

        public string Notes { get;  set;  }

        public IDictionary<Guid, CarbonProfileFactorValueDataModel> Factors { get; private set; }

        public IReadOnlyCollection<Guid> ResourceAllocations => _resourceAllocations;

        public void UpdateItemsDetails(UpdateCarbonProfileFieldResponseDto responseDto)
        {
            if (responseDto == null)
                throw new ArgumentNullException(nameof(responseDto));

            // Starts with every flag in the response and clears each one handled below, so any
            // flag left over is one this method cannot apply.
            var unsupported = responseDto.Field;

            if (responseDto.Field.HasFlag(CarbonProfileField.Name))
            {
                Name = responseDto.Name;
                unsupported &= ~CarbonProfileField.Name;
            }

            if (responseDto.Field.HasFlag(CarbonProfileField.Description))
            {
                Description = responseDto.Description;
                unsupported &= ~CarbonProfileField.Description;
            }

            if (responseDto.Field.HasFlag(CarbonProfileField.Category))
            {
                Category = responseDto.Category;
                unsupported &= ~CarbonProfileField.Category;
            }

            if (responseDto.Field.HasFlag(CarbonProfileField.Notes))
            {
                Notes = responseDto.Notes;
                unsupported &= ~CarbonProfileField.Notes;
            }

            if (responseDto.Field.HasFlag(CarbonProfileField.Unit))
            {
                Unit = responseDto.Unit;
                unsupported &= ~CarbonProfileField.Unit;
            }

            if (responseDto.Field.HasFlag(CarbonProfileField.Factors))
            {
                UpdateFactors(responseDto.Factors);
                unsupported &= ~CarbonProfileField.Factors;
            }

            // Handled fields are already applied when this throws. For example, Field set to Name
            // plus an unhandled flag sets Name, then throws naming the leftover flag.
            if (unsupported != CarbonProfileField.None)
                throw new NotSupportedException(
                    $"{unsupported} is not currently supported.");
        }

        /// <summary>
        /// Values for factor ids not already in Factors are ignored, and a null array throws when
        /// it is enumerated.
        /// </summary>
        private void UpdateFactors(CarbonProfileFactorValueDto[] factors)
        {
            foreach (var factor in factors)
            {
                if (Factors.TryGetValue(factor.CarbonFactorId, out var factorInUi))
                    factorInUi.Update(factor);
            }
        }

        /// <summary>
        /// Links each factor definition to its value entry, creating an entry keyed by the factor's
        /// id when none exists. Afterwards every passed factor has an entry; entries for factors
        /// not in the list are left as they were.
        /// </summary>
        public void PopulateFactors(IReadOnlyCollection<CarbonFactorDataModel> factors)
        {
            foreach (var factor in factors)
            {
                if (Factors.TryGetValue(factor.Id, out var profileFactor))
                {
                    profileFactor.SetFactorDataModel(factor);
                }
                else
                {
                    var profileFactorModel = new CarbonProfileFactorValueDataModel(factor.Id);
                    profileFactorModel.SetFactorDataModel(factor);
                    Factors.Add(factor.Id, profileFactorModel);
                }
            }
        }

        /// <summary>
        /// The set ignores a repeated id, and removing an id that is absent does nothing.
        /// </summary>
        public void AppendResourceAllocation(Guid resourceId) => _resourceAllocations.Add(resourceId);

        public void RemoveResourceAllocation(Guid resourceId) => _resourceAllocations.Remove(resourceId);
    }
}
