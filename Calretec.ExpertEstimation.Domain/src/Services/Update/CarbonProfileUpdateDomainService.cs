/*
 * Writes carbon factor and carbon profile changes for one project. Each method loads the project's
 * carbon profile aggregate for writing through the repository and the inherited unit of work, then
 * applies the requested changes to it. After the changes, it checks that names are unique
 * regardless of letter case and throws InvalidOperationException listing any conflicting names.
 * Because the changes are applied before that check, a throw leaves the loaded aggregate already
 * modified.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public sealed class CarbonProfileUpdateDomainService : DomainServiceThatWritesAggregates,
        ICarbonProfileUpdateDomainService
    {
        private readonly ICarbonProfileRepository _carbonProfileRepository;

        public CarbonProfileUpdateDomainService(IUnitOfWork unitOfWork,
            ICarbonProfileRepository carbonProfileRepository) : base(unitOfWork)
        {
            _carbonProfileRepository = carbonProfileRepository;
        }

        /// <summary>
        /// Factors are converted with CarbonFactor.Create and applied in one call. The returned
        /// SaveResponse is created empty and nothing sets it afterwards.
        /// </summary>
        public SaveResponse UpdateFactors(Guid projectId, CarbonFactorDto[] factors)
        {
            var response = new SaveResponse();
            var entity = _carbonProfileRepository.GetForWrite(projectId, UnitOfWork);

            var items = factors.Select(CarbonFactor.Create).ToArray();

            entity.UpdateFactors(projectId, items);

            // The check covers every factor the entity holds after the update, not only the
            // incoming ones. For example, Steel and STEEL both become STEEL and are reported as a
            // conflict.
            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(entity.FactorsById.Values,
                item => item.Name.ToUpper(), out var names))
                throw new InvalidOperationException("Carbon Factor names must be unique. (Conflicts: " +
                                                    string.Join(",", names) + ")");

            return response;
        }

        public StandardResponse UpdateFields(Guid projectId, UpdateCarbonProfileFieldsRequest request)
        {
            var entity = _carbonProfileRepository.GetForWrite(projectId, UnitOfWork);

            // An unknown Id throws at once, but items processed before it have already changed
            // their profiles on the entity.
            foreach (var item in request.Items)
            {
                if (!entity.ItemsById.TryGetValue(item.Id, out ICarbonProfile carbonProfile))
                    throw new InvalidOperationException(
                        $"Unable to find Carbon Profile with Id {item.Id}");

                // Each handled field clears its bit. For example, Name|Unit ends as None, while
                // any bit with no branch below is left set and rejected.
                var remainingFlags = item.Field;

                if (item.Field.HasFlag(CarbonProfileField.Name))
                {
                    carbonProfile.SetName(projectId, item.Name);
                    remainingFlags &= ~CarbonProfileField.Name;
                }

                if (item.Field.HasFlag(CarbonProfileField.Description))
                {
                    carbonProfile.SetDescription(projectId, item.Description);
                    remainingFlags &= ~CarbonProfileField.Description;
                }

                if (item.Field.HasFlag(CarbonProfileField.Category))
                {
                    carbonProfile.SetCategory(projectId, item.Category);
                    remainingFlags &= ~CarbonProfileField.Category;
                }

                if (item.Field.HasFlag(CarbonProfileField.Notes))
                {
                    carbonProfile.SetNotes(projectId, item.Notes);
                    remainingFlags &= ~CarbonProfileField.Notes;
                }

                if (item.Field.HasFlag(CarbonProfileField.Unit))
                {
                    carbonProfile.SetUnit(projectId, item.Unit);
                    remainingFlags &= ~CarbonProfileField.Unit;
                }

                if (item.Field.HasFlag(CarbonProfileField.Factors))
                {
                    // The explicit generic argument gives SyncFactorValues an array typed as the
                    // interface rather than the concrete value type.
                    var factors = item.Factors.Select(CarbonProfileFactorValue.Create)
                        .ToArray<ICarbonProfileFactorValue>();
                    carbonProfile.SyncFactorValues(projectId, factors);
                    remainingFlags &= ~CarbonProfileField.Factors;
                }

                // Fields handled earlier in this item have already been written when this
                // exception is thrown.
                if (remainingFlags != CarbonProfileField.None)
                    throw new NotSupportedException($"{remainingFlags} is not currently supported.");
            }

            // Uniqueness is checked once after all items are applied, so a single request can swap
            // names between two profiles without a false conflict.
            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(entity.ItemsById.Values,
                item => item.Name.ToUpper(), out var names))
                throw new InvalidOperationException("Carbon Profile names must be unique. (Conflicts: " +
                                                    string.Join(",", names) + ")");

            return new StandardResponse();
        }
    }
}
