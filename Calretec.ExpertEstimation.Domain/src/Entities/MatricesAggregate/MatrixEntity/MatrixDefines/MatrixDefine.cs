/*
 * Stores one named numeric value for a matrix, along with a description and a sort position,
 * identified by MatrixId. The four setters share one shape: return early when the new value equals
 * the current one, assign it, raise ShardChanged for the owning matrix, then raise a fact specific
 * to the changed field. The facts carry the matrixId argument, while ShardChanged uses the
 * MatrixId property, so the two ids can differ if a caller passes another one.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines
{
    [ProtoContract(Surrogate = typeof(MatrixDefineSurrogate))]
    public class MatrixDefine : IGetPersisted
    {
        public MatrixDefine()
        {
        }

        /// <summary>
        /// Json.NET rebuilds a stored define through this constructor, and
        /// MatrixDefineList.AddMatrixDefine also uses it to create new ones. No validation happens
        /// and no facts are raised here.
        /// </summary>
        [JsonConstructor]
        public MatrixDefine(
            Guid matrixId,
            string name,
            string description,
            decimal value,
            int sortOrder)
        {
            MatrixId = matrixId;
            Name = name;
            Description = description;
            Value = value;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// MID, N, D, V and S are the JSON keys; renaming one means JSON written earlier no longer
        /// fills that property.
        /// </summary>
        [JsonProperty("MID")]
        public Guid MatrixId { get; private set; }
        
        [JsonProperty("N")]
        public string Name { get; private set; }
        
        [JsonProperty("D")]
        public string Description { get; private set; }
        
        [JsonProperty("V")]
        public decimal Value { get; private set; }
        
        [JsonProperty("S")]
        public int SortOrder { get; private set; }
        
        /// <summary>
        /// Unlike MatrixDefineList.AddMatrixDefine, this does no uniqueness check. The comparison
        /// is ordinal and case-sensitive, so changing Rate to RATE counts as a change and raises
        /// both facts.
        /// </summary>
        public void SetName(Guid projectId, Guid matrixId, string name)
        {
            if (Name == name) return;

            Name = name;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixDefineNameChanged(projectId, matrixId, this));
        }

        public void SetDescription(Guid projectId, Guid matrixId, string description)
        {
            if (Description == description) return;

            Description = description;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixDefineDescriptionChanged(projectId, matrixId, this));
        }

        public void SetValue(Guid projectId, Guid matrixId, decimal value)
        {
            if (Value == value) return;

            Value = value;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixDefineValueChanged(projectId, matrixId, this));
        }

        public void SetSortOrder(Guid projectId, Guid matrixId, int sortOrder)
        {
            if (SortOrder == sortOrder) return;

            SortOrder = sortOrder;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixDefineSortOrderChanged(projectId, matrixId, this));
        }
    }
}
