/*
 * Represents one cell of a matrix: a name, a vertical and horizontal location, the id of the cost
 * estimate template it uses, and a map from attribute id to decimal value. The setters for name,
 * location and template id return early on no change. Otherwise they replace the value, raise
 * ShardChanged for the matrix and then raise a fact carrying the item's Id. Attribute values
 * follow their own rules in SetAttributeValue and RemoveAttributeValue. Every constructor leaves
 * Attributes non-null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems
{
    [ProtoContract(Surrogate = typeof(MatrixItemSurrogate))]
    public class MatrixItem : Entity, IGetPersisted
    {
        public MatrixItem()
        {
            Attributes = new Dictionary<Guid, decimal>();
        }

        public MatrixItem(
            Guid matrixId,
            string matrixItemName,
            int vertical,
            int horizontal,
            Guid matrixCostEstimateTemplateId)
        {
            MatrixId = matrixId;
            MatrixItemName = matrixItemName;
            Location = new MatrixItemLocation(vertical, horizontal);
            MatrixCostEstimateTemplateId = matrixCostEstimateTemplateId;
            Attributes = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// A missing or null attributes map in the JSON becomes an empty dictionary, while the
        /// location is taken as given.
        /// </summary>
        [JsonConstructor]
        public MatrixItem(
            Guid matrixId,
            string matrixItemName,
            MatrixItemLocation location,
            Guid matrixCostEstimateTemplateId,
            IDictionary<Guid, decimal> attributes)
        {
            MatrixId = matrixId;
            MatrixItemName = matrixItemName;
            Location = location;
            MatrixCostEstimateTemplateId = matrixCostEstimateTemplateId;
            Attributes = attributes ?? new Dictionary<Guid, decimal>();
        }

        [JsonProperty("MID")]
        public Guid MatrixId { get; private set; }

        [JsonProperty("MIN")]
        public string MatrixItemName { get; private set; }

        [JsonProperty("L")]
        public MatrixItemLocation Location { get; private set; }

        [JsonProperty("MCETID")]
        public Guid MatrixCostEstimateTemplateId { get; private set; }

        /// <summary>
        /// The property is a mutable IDictionary, so code such as MatrixItemList.AddItem can fill
        /// it directly, bypassing the facts raised by SetAttributeValue.
        /// </summary>
        [JsonProperty("A")]
        public IDictionary<Guid, decimal> Attributes { get; private set; }

        public IReadOnlyDictionary<Guid, decimal> GetAttributes()
        {
            return Attributes.AsReadOnly();
        }

        /// <summary>
        /// The name fact uses the matrixId argument, while the location and template setters put
        /// the MatrixId property in their facts.
        /// </summary>
        public void SetName(Guid projectId, Guid matrixId, string name)
        {
            if (MatrixItemName == name) return;

            MatrixItemName = name;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixItemNameChanged(
                projectId,
                matrixId,
                Id,
                MatrixItemName));
        }

        /// <summary>
        /// Location is replaced by a new MatrixItemLocation that keeps the other coordinate; for
        /// example, (2,5) with vertical 4 becomes (4,5).
        /// </summary>
        public void SetVertical(Guid projectId, int vertical)
        {
            if (Location.Vertical == vertical) return;

            Location = new MatrixItemLocation(vertical, Location.Horizontal);

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixItemVerticalChanged(
                projectId,
                MatrixId,
                Id,
                vertical));
        }

        public void SetHorizontal(Guid projectId, int horizontal)
        {
            if (Location.Horizontal == horizontal) return;

            Location = new MatrixItemLocation(Location.Vertical, horizontal);

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixItemHorizontalChanged(
                projectId,
                MatrixId,
                Id,
                horizontal));
        }

        public void SetCostEstimateTemplateId(Guid projectId, Guid costEstimateTemplateId)
        {
            if (MatrixCostEstimateTemplateId == costEstimateTemplateId) return;

            MatrixCostEstimateTemplateId = costEstimateTemplateId;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixItemCostEstimateTemplateChanged(
                projectId,
                MatrixId,
                Id,
                costEstimateTemplateId));
        }

        /// <summary>
        /// Three cases, traced with attribute A. If A is absent, setting 7 stores it and raises
        /// only ShardChanged. If A is 7 and 9 is set, 9 is stored and both
        /// MatrixItemAttributeValueChanged and ShardChanged are raised. If A is 7 and 7 is set,
        /// nothing is raised unless typeWasChanged is true, in which case only the value-changed
        /// fact is raised.
        /// </summary>
        public void SetAttributeValue(Guid projectId, Guid matrixId, Guid attributeId, decimal value, bool typeWasChanged = false)
        {
            var containsKey = Attributes.ContainsKey(attributeId);
            decimal? oldValue = null;

            if (containsKey)
            {
                oldValue = Attributes[attributeId];
            }

            // oldValue is null for a missing key, and comparing a decimal with a null decimal? is
            // always unequal, so a first write always takes this branch.
            if (value != oldValue)
            {
                Attributes[attributeId] = value;

                if (containsKey)
                {
                    DomainFacts.Raise(new MatrixItemAttributeValueChanged(
                        projectId,
                        matrixId,
                        Id,
                        attributeId,
                        value));
                }

                DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));
            }
            else if (typeWasChanged && containsKey)
            {
                DomainFacts.Raise(new MatrixItemAttributeValueChanged(
                    projectId,
                    matrixId,
                    Id,
                    attributeId,
                    value));
            }
        }

        /// <summary>
        /// Removing an absent attribute is a no-op. An actual removal raises ShardChanged only,
        /// with no attribute-specific fact.
        /// </summary>
        public void RemoveAttributeValue(Guid attributeId)
        {
            if (Attributes.ContainsKey(attributeId))
            {
                Attributes.Remove(attributeId);
                DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));
            }
        }
    }
}
