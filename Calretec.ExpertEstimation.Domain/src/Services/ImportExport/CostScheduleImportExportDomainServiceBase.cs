/*
 * Provides shared helpers for cost schedule import and export that translate item references.
 * Exported data refers to schedule items by line number, and live data refers to them by Guid id.
 * User column values are keyed by column name in exports and by column id in live data. Each
 * helper builds a new dictionary, and entries it cannot match are dropped rather than reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;


namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public abstract class CostScheduleImportExportDomainServiceBase : DomainServiceThatWritesAggregates
    {
        protected CostScheduleImportExportDomainServiceBase(IUnitOfWork unitOfWork): base(unitOfWork)
        {
        }

        /// <summary>
        /// Converts allocations keyed by line number into allocations keyed by item id. If either
        /// argument is null, the result is empty. Each line number resolves to the first item with
        /// that number, and allocations whose line number matches no item are skipped.
        /// </summary>
        protected IDictionary<Guid, decimal?> ImportAllocations(IDictionary<int, decimal?> allocations, IEnumerable<ICostScheduleItem> directCostScheduleItems)
        {
            var allocationsResult = new Dictionary<Guid, decimal?>();
            if (allocations != null && directCostScheduleItems != null)
            {
                allocations.ForEach(item => 
            {
                    var scheduleItem = directCostScheduleItems.FirstOrDefault(i => i.LineNumber == item.Key);

                if (scheduleItem != null)
                {
                        allocationsResult.Add(scheduleItem.Id, item.Value);
                    }
            });
            }
            return allocationsResult;
        }

        /// <summary>
        /// Returns Guid.Empty when no item has the export item's ParentLineNumber, so a missing
        /// parent and no parent produce the same value.
        /// </summary>
        protected static Guid GetParentId(IEnumerable<ICostScheduleItem> scheduleItems, CostScheduleItemExportModel item)
        {
            var result = Guid.Empty;
            var parentItem = scheduleItems.FirstOrDefault(j => j.LineNumber == item.ParentLineNumber);

            if (parentItem != null)
            {
                result = parentItem.Id;
            }

            return result;
        }

        /// <summary>
        /// Returns null when no item has the parent's id. SingleOrDefault throws
        /// InvalidOperationException if more than one item shares that id.
        /// </summary>
        protected int? GetParentLineNumber(IEnumerable<ICostScheduleItem> scheduleItems, ICostScheduleItem item)
        {
            var parentItem = scheduleItems.SingleOrDefault(j => j.Id == item.ParentId);
            if (parentItem != null)
            {
                return parentItem.LineNumber;
            }

            return null;
        }

        /// <summary>
        /// Converts allocations keyed by item id into allocations keyed by line number, skipping
        /// ids with no matching item. Assignment by indexer means a later entry overwrites an
        /// earlier one when two ids resolve to the same line number.
        /// </summary>
        protected IDictionary<int, decimal?> ExportAllocations(IDictionary<Guid, decimal?> allocations, IEnumerable<IDirectCostScheduleItem> items)
        {
            var allocationsResult = new Dictionary<int, decimal?>();

            if (allocations != null && items!=null)
            {
                allocations.ForEach(i => 
            {
                    var scheduleItem = items.FirstOrDefault(j => j.Id == i.Key);

                if (scheduleItem != null)
                {
                    allocationsResult[scheduleItem.LineNumber] = i.Value;
                    }
                });
            }
            return allocationsResult;
        }

        /// <summary>
        /// Maps column-name keys to column ids. A null userColumnValues gives an empty result, and
        /// names missing from userColumnIdByName are dropped.
        /// </summary>
        protected Dictionary<Guid, string> ImportUserColumnValues(IDictionary<string, string> userColumnValues, IDictionary<string, Guid> userColumnIdByName)
        {
            var result = new Dictionary<Guid, string>();

            if (userColumnValues != null)
            {
                userColumnValues.ForEach(importValue =>
                {
                    if (userColumnIdByName.ContainsKey(importValue.Key))
                    {
                        result[userColumnIdByName[importValue.Key]] = importValue.Value;
                    }
                });
            }
            return result;
        }

        /// <summary>
        /// This is the reverse of ImportUserColumnValues: userColumnLookup maps column id to name.
        /// Values whose id has no entry in the lookup are left out.
        /// </summary>
        protected IDictionary<string, string> ExportUserColumns(IDictionary<Guid, string> userColumnValues, Dictionary<Guid, string> userColumnLookup)
        {
            var result = new Dictionary<string, string>();
            if (userColumnValues == null)
            {
                return result;
            }

            userColumnValues.ForEach(i =>
            {
                if (!userColumnLookup.ContainsKey(i.Key)) 
                {
                    return;
                }
                result[userColumnLookup[i.Key]] = i.Value;
            });

            return result;
        }
    }
}
