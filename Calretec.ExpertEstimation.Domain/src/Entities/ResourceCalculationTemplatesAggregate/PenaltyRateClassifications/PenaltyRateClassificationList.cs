/*
 * Keeps the penalty rate classifications of one template. Every add method goes through
 * AddPenaltyRateClassificationInternal, which rejects a name already present, ignoring case, and
 * then appends the new item. The public add, re-insert and remove methods raise
 * PenaltyRateClassificationsAdded or PenaltyRateClassificationsDeleted facts carrying the project
 * and template ids. The default add raises none. LockId is a fresh Guid for a new list and is
 * carried over unchanged when loading from JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications
{
    [ProtoContract(Surrogate = typeof(PenaltyRateClassificationListSurrogate))]
    public class PenaltyRateClassificationList : IPenaltyRateClassificationList
    {
        private readonly List<PenaltyRateClassification> _items;

        public PenaltyRateClassificationList()
        {
            LockId = Guid.NewGuid();
            _items = new List<PenaltyRateClassification>();
        }

        [JsonConstructor]
        public PenaltyRateClassificationList(Guid lockId, IEnumerable<PenaltyRateClassification> items)
        {
            LockId = lockId;
            // items must not be null, because the List constructor throws on null. The sequence is
            // copied, so the caller's collection is not shared.
            _items = new List<PenaltyRateClassification>(items);
        }

        public Guid LockId { get;  private set; }

        public IEnumerable<IPenaltyRateClassification> Items => _items;

        public PenaltyRateClassification ReInsertPenaltyRateClassification(Guid projectId, Guid templateId, Guid classificationId, string resolvedName, string description, decimal factor)
        {
            // Restores a classification under its earlier Id. A matching Id is rejected first,
            // then the internal add runs the name check. The Id is overwritten after the item is
            // in the list, so the raised fact carries the restored Id.
            if (_items.Any(item => item.Id == classificationId))
                {
                    throw new ArgumentException("A classification with Id " + classificationId + " already exist.");
                }

            var newItem = AddPenaltyRateClassificationInternal(resolvedName, description, factor);
            
            newItem.Id = classificationId;
            
            DomainFacts.Raise(new PenaltyRateClassificationsAdded(projectId, templateId, new[] { newItem }));

            return newItem;
        }

        public PenaltyRateClassification AddPenaltyRateClassification(Guid projectId, Guid templateId, string resolvedName, string description, decimal factor)
        {
            var item = AddPenaltyRateClassificationInternal(resolvedName, description,factor);

            DomainFacts.Raise(new PenaltyRateClassificationsAdded(projectId, templateId, new[] { item }));

            return item;
        }
        
        /// <summary>
        /// Seeds the list with an Ordinary item of factor 1 and raises no fact. It still throws if
        /// a classification named Ordinary already exists in any letter case.
        /// </summary>
        public PenaltyRateClassification AddDefaultPenaltyRateClassification(Guid templateId)
        {
            const string defaultName = "Ordinary";
            const string defaultDescription = "Ordinary Time";
            const decimal defaultFactor = 1m;
            
            var item = AddPenaltyRateClassificationInternal(defaultName, defaultDescription, defaultFactor);

            return item;
        }

        public PenaltyRateClassification[]  AddPenaltyRateClassifications(Guid projectId, Guid templateId, PenaltyRateClassificationMetadataDto[] classifications)
        {
            // Adds in array order and raises one fact per item, and ToArray makes the lazy Select
            // run now. A duplicate name, including one repeated within the array, throws partway
            // through. Earlier items then stay added and their facts stay raised.
            return classifications.Select(a =>
                this.AddPenaltyRateClassification(projectId, templateId, a.Name, a.Description, a.Factor)).ToArray();
        }

        private PenaltyRateClassification AddPenaltyRateClassificationInternal(string resolvedName, string description, decimal factor)
        {
            if (_items.Any(ma => ma.Name.Equals(resolvedName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ExpertEstimationException("Penalty Rate Classifications must have a unique name");
            }
            
            var item = new PenaltyRateClassification(resolvedName, description, factor);

            _items.Add(item);

            return item;
        }

        public void RemovePenaltyRateClassifications(Guid projectId, Guid templateId, PenaltyRateClassification[] penaltyRateClassifications)
        {
            // An empty array returns without a fact. Otherwise the fact lists every classification
            // passed, including any that List.Remove did not find.
            if (penaltyRateClassifications.Length == 0) return;

            foreach (var penaltyRateClassification in penaltyRateClassifications)
            {
                _items.Remove(penaltyRateClassification);
            }

            DomainFacts.Raise(new PenaltyRateClassificationsDeleted(projectId, templateId, penaltyRateClassifications));
        }
        
        public void RemovePenaltyRateClassification(Guid projectId, Guid templateId, PenaltyRateClassification penaltyRateClassifications)
        {
            // The fact is raised even if the item was not in the list.
            _items.Remove(penaltyRateClassifications);
            
            DomainFacts.Raise(new PenaltyRateClassificationsDeleted(projectId, templateId, new[] { penaltyRateClassifications }));
        }
    }
}
