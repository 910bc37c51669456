/*
 * Models one attribute of a matrix: the owning matrix Id, name, description, attribute type and
 * sort order, stored under short JSON property names. Each setter returns early when the value is
 * unchanged. Otherwise it stores the new value and raises a ShardChanged fact for the owning
 * Matrix. For type, description and sort order it also raises a specific change fact carrying the
 * project, attribute and matrix Ids.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes
{
    [ProtoContract(Surrogate = typeof(MatrixAttributeSurrogate))]
    public class MatrixAttribute : Entity, IGetPersisted
    {
        public MatrixAttribute()
        {}
        
        [JsonConstructor]
        public MatrixAttribute(Guid matrixId, string name, string description, MatrixAttributeType attributeType, int sortOrder)
        {
            this.MatrixId = matrixId;
            this.Name = name;
            this.Description = description;
            this.AttributeType = attributeType;
            this.SortOrder = sortOrder;
        }
        
        /// <summary>
        /// These short JSON keys are the stored names, so renaming one would stop existing stored
        /// data from mapping onto its property.
        /// </summary>
        [JsonProperty("MID")]
        public Guid MatrixId { get; private set; }
        
        [JsonProperty("N")]
        public string Name { get; private set; }
        
        [JsonProperty("D")]
        public string Description { get; private set; }
        
        [JsonProperty("AT")]
        public MatrixAttributeType AttributeType  { get; private set; }
        
        [JsonProperty("S")]
        public int SortOrder  { get; private set; }

        /// <summary>
        /// ShardChanged is raised before the type-specific fact, and both use the value already
        /// stored.
        /// </summary>
        public void SetAttributeType(Guid projectId, MatrixAttributeType attributeType)
        {
            if (this.AttributeType == attributeType)
            {
                return;
            }
            
            this.AttributeType = attributeType;
            
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            DomainFacts.Raise(new MatrixAttributeTypeChanged(projectId, this.Id, this.AttributeType, this.MatrixId));
        }
        
        /// <summary>
        /// A rename raises only ShardChanged, with no name-specific fact. The comparison is ordinal
        /// and case-sensitive, so changing only letter case counts as a change.
        /// </summary>
        public void SetName(Guid projectId, string name)
        {
            if (this.Name == name)
            {
                return;
            }
            this.Name = name;
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (this.Description == description)
            {
                return;
            }
            
            this.Description = description;
            
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            DomainFacts.Raise(new MatrixAttributeDescriptionChanged(projectId, this.Id, this.Description, this.MatrixId));
        }

        public void SetSortOrder(Guid projectId, int sortOrder)
        {
            if (this.SortOrder == sortOrder)
            {
                return;
            }
            
            this.SortOrder = sortOrder;
            
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            DomainFacts.Raise(new MatrixAttributeSortOrderChanged(projectId, this.Id, this.SortOrder, this.MatrixId));
        }
    }
}
