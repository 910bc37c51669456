/*
 * Persists cost-estimate autosave records through the LiteDbRepository base and keeps their
 * autosave lists bounded. AddOrUpdate merges incoming autosaves into a stored record and trims the
 * result to the newest entries the options allow. AutosaveRetentionAgeCleanup walks every stored
 * record and drops entries older than a given number of days. Both paths read a record, rebuild
 * its CostEstimateAutosaves array and write the whole record back with Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage.AutosaveStorage;
using Calretec.ExpertEstimation.Extensions;
using Storage.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Repositories
{
    public class CostEstimateAutosaveRepository : LiteDbRepository<CostEstimateAutosaveStorageModel>, ICostEstimateAutosaveRepository
    {
        public CostEstimateAutosaveRepository(IDataContext<CostEstimateAutosaveStorageModel> context) : base(context)
        {
        }

        /// <summary>
        /// When Get finds no record for this Id, the model is added as given and no retention
        /// trimming is applied. Otherwise the incoming autosaves are appended to the stored ones
        /// and trimmed. Only LastChanged and CostEstimateAutosaves are copied into the stored
        /// record; its other fields keep their stored values.
        /// </summary>
        public void AddOrUpdate(CostEstimateAutosaveStorageModel autosave, CostEstimateAutosaveOptions options)
        {
            var existingStorageModel = Get(autosave.Id);
            if (existingStorageModel == null)
            {
                Add(autosave);
                return;
            }

            var existingAutosaves = existingStorageModel.CostEstimateAutosaves.ToList();
            existingAutosaves.AddRange(autosave.CostEstimateAutosaves);
            var newArray = RetentionCleanup(existingAutosaves, options);

            existingStorageModel.LastChanged = autosave.LastChanged;
            existingStorageModel.CostEstimateAutosaves = newArray;

            Update(autosave.Id, existingStorageModel);
        }

        public IEnumerable<CostEstimateAutosaveStorageModel> GetAllFromProject(Guid projectId)
        {
            // Filters in memory whatever GetAll returns and copies the matches into an array.
            return GetAll().Where(i => i.ProjectId == projectId).ToArray();
        }

        public void AutosaveRetentionAgeCleanup(int retentionAge)
        {
            // The cutoff is a local calendar day. With retentionAge 30, an autosave from 30 days
            // ago passes the <= test below and is removed, while one from 29 days ago stays. A
            // retentionAge of 0 removes everything dated today or earlier.
            var retentionDate = DateTime.Now.Subtract(new TimeSpan(retentionAge, 0, 0, 0)).Date;

            foreach (var model in GetAll())
            {
                var autosaves = model.CostEstimateAutosaves.ToList();
                var removeValues = autosaves.Where(cea => cea.CreatedDate.Date <= retentionDate).ToArray();
                // Records with nothing to remove are neither changed nor written.
                if (!removeValues.Any())
                    continue;

                autosaves.RemoveRange(removeValues);
                model.CostEstimateAutosaves = autosaves.ToArray();
                model.LastChanged = DateTime.Now;

                Update(model.Id, model);
            }

        }

        private CostEstimateAutosaveModel[] RetentionCleanup(IEnumerable<CostEstimateAutosaveModel> autosaves, CostEstimateAutosaveOptions options)
        {
            // With AutosaveRetentionCount 5, six merged entries are cut to the five newest,
            // ordered newest first. Fewer than five come back in merged order, with stored entries
            // before incoming ones.
            if (autosaves.Count() >= options.AutosaveRetentionCount)
            {
                return autosaves.OrderByDescending(cea => cea.CreatedDate).Take(options.AutosaveRetentionCount).ToArray();
            }

            return autosaves.ToArray();
        }
    }
}
