/*
 * Stores configuration models of one type through a LiteDB repository and keeps at most one of
 * them marked active. Add and SetActive both call SetExistingToInactive, which finds the current
 * active item and clears it before anything else is written. The other methods pass reads, deletes
 * and renames straight through to the underlying repository.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Database;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Repositories
{
    public sealed class SavedConfigurationRepository<TConfigurationStorageModel> : ISavedConfigurationRepository<TConfigurationStorageModel>
        where TConfigurationStorageModel : ConfigurationStorageModelBase
    {
        private readonly ILiteDbRepository _dbRepository;

        public SavedConfigurationRepository(ILiteDbRepository dbRepository)
        {
            _dbRepository = dbRepository;
        }


        public bool Add(TConfigurationStorageModel storageModel)
        {
            if (storageModel.Id == Guid.Empty)
            {
                throw new ArgumentException($"Attempting to add {typeof(TConfigurationStorageModel).Name} with Id {storageModel.Id}.");
            }

            // The result of clearing the previous active item is ignored. The new model keeps
            // whatever IsActive value it already carries.
            SetExistingToInactive(storageModel.Id);

            return _dbRepository.Add(storageModel);
        }

        public bool UpdateName(Guid id, string name)
        {
            var dbStorageModel = Get(id);
            if (dbStorageModel.IsNull())
            {
                throw new ArgumentException($"Attempting to update non-existent {typeof(TConfigurationStorageModel).Name} with Id {id}.");
            }

            // The name is stored trimmed, so "  Plan A " becomes "Plan A".
            dbStorageModel.Name = name.Trim();
            return _dbRepository.Update(dbStorageModel);
        }

        public TConfigurationStorageModel Get(Guid id)
        {
            return _dbRepository.Get<TConfigurationStorageModel>(id);
        }

        public IReadOnlyCollection<TConfigurationStorageModel> GetMany(IReadOnlyCollection<Guid> ids)
        {
            return _dbRepository.Query<TConfigurationStorageModel>(item => ids.Contains(item.Id));
        }

        public IReadOnlyCollection<TConfigurationStorageModel> GetAll()
        {
            return _dbRepository.GetAll<TConfigurationStorageModel>();
        }

        public bool SetActive(Guid id)
        {
            // False means the target is already active or clearing the other item failed; the
            // target is left unchanged either way. Example: with A active, SetActive(B) clears A,
            // then marks B active.
            var hadActiveItemUpdated = SetExistingToInactive(id);
            if (!hadActiveItemUpdated)
            {
                return false;
            }

            var item = _dbRepository.Get<TConfigurationStorageModel>(id);
            item.IsActive = true;

            return _dbRepository.Update(item);
        }

        public bool Delete(Guid id)
        {
            return _dbRepository.Delete<TConfigurationStorageModel>(id);
        }

        private bool SetExistingToInactive(Guid id)
        {
            // SingleOrDefault throws if more than one stored item is marked active.
            var item = _dbRepository.Query<TConfigurationStorageModel>(storageModel => storageModel.IsActive).SingleOrDefault();
            if (item == null)
            {
                // With no active item there is nothing to clear, which counts as success.
                return true;
            }

            if (item.Id == id)
            {
                // The item with this Id is already active, so nothing needs to be cleared.
                return false;
            }
            item.IsActive = false;

            return _dbRepository.Update(item);
        }
    }
}
