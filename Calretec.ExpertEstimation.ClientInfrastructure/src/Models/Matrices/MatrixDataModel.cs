/*
 * Holds one matrix's header fields and four collections it owns: items, attributes, cost estimate
 * templates and defines. They are filled either from a DTO that carries child lists or from a
 * header-only DTO. AddAttributes, AddCostEstimateTemplates and AddMatrixDefines skip entries
 * already present, matching attributes and templates by Id and defines by Name, while AddItems
 * adds without checking. Adding or removing attributes is carried into each item's ItemAttributes
 * dictionary, so items keep values in step with the matrix's attribute list. Only the defines are
 * guarded by a lock, and their getter hands out a copy, while the other collections are exposed as
 * the live lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixDataModel: IMatrix

    {
        private readonly List<MatrixItemDataModel> _matrixItems = new List<MatrixItemDataModel>();
        private readonly List<MatrixAttributeDataModel> _matrixAttributes = new List<MatrixAttributeDataModel>();
        private readonly List<MatrixCostEstimateTemplateDataModel> _matrixCostEstimateTemplates = new List<MatrixCostEstimateTemplateDataModel>();
        /// <summary>
        /// Guards _matrixDefines only; the item, attribute and template lists are read and changed
        /// without any lock.
        /// </summary>
        private readonly object _matrixDefinesLockHandle = new object();
        private readonly List<MatrixDefineDataModel> _matrixDefines = new List<MatrixDefineDataModel>();

        /// <summary>
        /// Builds the matrix with its children; a null child collection in the DTO leaves the
        /// matching list empty instead of failing.
        /// </summary>
        public MatrixDataModel(MatrixWithItemsDto matrixDto)
        {
            Id = matrixDto.Id;
            MatrixName = matrixDto.Name;
            Description = matrixDto.Description;
            Unit = matrixDto.Unit;
            DefaultQuantity = matrixDto.DefaultQuantity;
            MatrixAttributesLockRecordId = matrixDto.MatrixAttributesLockId;
            MatrixDefinesLockRecordId = matrixDto.MatrixDefinesLockId;
            if (matrixDto.Items != null)
            {
                _matrixItems.AddRange(matrixDto.Items.Select(i => new MatrixItemDataModel(i)));
            }
            if (matrixDto.Attributes != null)
            {
                _matrixAttributes.AddRange(matrixDto.Attributes.Select(i => new MatrixAttributeDataModel(i)));
            }
            if (matrixDto.Templates != null)
            {
                _matrixCostEstimateTemplates.AddRange(matrixDto.Templates.Select(i =>new MatrixCostEstimateTemplateDataModel(i)));
            }
            if (matrixDto.Defines != null)
            {
                _matrixDefines.AddRange(matrixDto.Defines.Select(i =>new MatrixDefineDataModel(i)));
            }
        }

        /// <summary>
        /// Header-only construction: items, attributes, templates and defines all start empty and
        /// must be filled through the Add methods.
        /// </summary>
        public MatrixDataModel(MatrixDto matrixDto)
        {
            Id = matrixDto.Id;
            MatrixName = matrixDto.Name;
            Description = matrixDto.Description;
            Unit = matrixDto.Unit;
            DefaultQuantity = matrixDto.DefaultQuantity;
            MatrixAttributesLockRecordId = matrixDto.MatrixAttributesLockId;
            MatrixDefinesLockRecordId = matrixDto.MatrixDefinesLockId;
        }

        public Guid Id { get; }
        public string MatrixName { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public decimal DefaultQuantity { get; set; }
        public Guid MatrixAttributesLockRecordId { get; set; }
        public Guid MatrixDefinesLockRecordId { get; set; }
        /// <summary>
        /// Returns the backing list itself, so anyone holding this reference sees later AddItems
        /// and RemoveItems changes.
        /// </summary>
        public IEnumerable<MatrixItemDataModel> MatrixItems => _matrixItems;

        public void RemoveItems(IEnumerable<MatrixItemDataModel> itemsToRemove)
            => _matrixItems.RemoveRange(itemsToRemove);

        /// <summary>
        /// Unlike attributes and templates, items are appended without an Id check, so the same
        /// item can end up in the list twice.
        /// </summary>
        public void AddItems(IEnumerable<MatrixItemDataModel> newItems)
            => _matrixItems.AddRange(newItems);

        public IEnumerable<MatrixAttributeDataModel> MatrixAttributes => _matrixAttributes;

        public void AddAttributes(IEnumerable<MatrixAttributeDataModel> newAttributes)
        {
            // New attributes are filtered by Id against the ones already held, so re-adding an
            // existing attribute leaves the list unchanged.
            _matrixAttributes.AddRange(newAttributes.Where(a => !_matrixAttributes.Any(ma => ma.Id == a.Id)));
            // Every item gets an entry for each passed attribute it lacks, even one the matrix
            // already had; for example, adding attribute A to a matrix of three items gives each
            // of the three a key A whose entry holds only the Id and Name.
            _matrixItems.ForEach(item =>
            {
                // The set of missing attributes is fixed with ToArray before any are added to this
                // item's dictionary.
                foreach (var attr in newAttributes.Where(attr => !item.ItemAttributes.Keys.Contains(attr.Id))
                             .ToArray())
                {
                    item.ItemAttributes.Add(attr.Id,
                        new MatrixItemAttributeDataModel(attr.Id) { Name = attr.Name});
                }
            });
        }

        public void RemoveAttributes(IEnumerable<MatrixAttributeDataModel> attributesToRemove)
        {
            // After the attributes leave the matrix list, their values are dropped from each item
            // so no item keeps a value for an attribute the matrix no longer has.
            _matrixAttributes.RemoveRange(attributesToRemove);

            // The Ids are materialised once so the source sequence is not enumerated again for
            // each item.
            var idsToRemove = attributesToRemove.Select(a => a.Id).ToArray();

            _matrixItems.ForEach(item =>
            {
                // The matching pairs are collected first so that the dictionary is not changed
                // while it is still being enumerated.
                var itemsToRemove = item.ItemAttributes.Where(ia => idsToRemove.Contains(ia.Key)).ToArray();
                item.ItemAttributes.RemoveRange(itemsToRemove);
            });
        }

        /// <summary>
        /// Available cost estimate templates.
        /// </summary>
        public IEnumerable<MatrixCostEstimateTemplateDataModel> MatrixCostEstimateTemplates => _matrixCostEstimateTemplates;

        /// <summary>
        /// A template whose Id is already present is skipped, so repeated adds of the same template
        /// have no effect.
        /// </summary>
        public void AddCostEstimateTemplates(IEnumerable<MatrixCostEstimateTemplateDataModel> newTemplates)
            => _matrixCostEstimateTemplates.AddRange(newTemplates.Where(a => !_matrixCostEstimateTemplates.Any(mt => mt.Id == a.Id)));

        public void RemoveCostEstimateTemplates(IEnumerable<MatrixCostEstimateTemplateDataModel> templatesToRemove)
            => _matrixCostEstimateTemplates.RemoveRange(templatesToRemove);

        public IEnumerable<MatrixDefineDataModel> MatrixDefines
        {
            get
            {
                lock (_matrixDefinesLockHandle)
                {
                    // Returns a copy taken under the lock, so callers can enumerate it while other
                    // threads add or remove defines.
                    return _matrixDefines.ToArray();
                }
            }
        }

        public void AddMatrixDefines(IEnumerable<MatrixDefineDataModel> newDefines)
        {
            lock (_matrixDefinesLockHandle)
            {
                // Duplicates are judged by Name rather than by MatrixId, so a define with a name
                // already present is dropped even if its other fields differ.
                _matrixDefines.AddRange(newDefines.Where(d =>
                    !_matrixDefines.Any(md => md.Name == d.Name)));
            }
        }

        /// <summary>
        /// Defines are matched by Name; names the matrix does not hold are ignored.
        /// </summary>
        public void RemoveMatrixDefines(IEnumerable<string> defineNames)
        {
            lock (_matrixDefinesLockHandle)
            {
                // A HashSet makes each lookup inside RemoveAll constant time, and repeated names
                // in the input do no harm.
                var names = new HashSet<string>(defineNames);
                _matrixDefines.RemoveAll(d => names.Contains(d.Name));
            }
        }

        /// <summary>
        /// Runs under the same lock as the other define methods, so the filter and the replacement
        /// see one consistent list.
        /// </summary>
        public void ReplaceMatrixDefines(IEnumerable<MatrixDefineDataModel> matrixDefines)
        {
            lock (_matrixDefinesLockHandle)
            {
                _matrixDefines.ReplaceWith(matrixDefines.Where(d =>
                    !_matrixDefines.Any(md => md.Name == d.Name)));
            }
        }
    }
}
