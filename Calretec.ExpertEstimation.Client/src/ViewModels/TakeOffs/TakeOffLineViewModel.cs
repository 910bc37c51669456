using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    /// <summary>
    /// One line of a take-off in its grid. The values typed in (comment, formula, define, unit,
    /// attribute values, formatting) come from the line's DTO; Total, CompiledFormula, FormulaError
    /// and ReferencedDefines are filled by the client-side calculator.
    /// </summary>
    public class TakeOffLineViewModel : ValidatedModelBase, IIdentifiable, ITakeOffLine, Calretec.ExpertEstimation.Interfaces.IHaveALineNumber
    {
        private readonly IReadOnlyDictionary<Guid, string> _attributeNamesById;

        /// <summary>
        /// lineDto may be null for a blank line. Every attribute of the set gets an entry, with
        /// the line's value where the DTO has one.
        /// </summary>
        public TakeOffLineViewModel(Guid lockScope, TakeOffLineDto lineDto, IDictionary<Guid, string> attributeNamesById,
            string takeOffSetReferenceName, bool isDeleted)
        {
            LockScope = lockScope;
            _attributeNamesById = attributeNamesById == null
                ? new Dictionary<Guid, string>()
                : new Dictionary<Guid, string>(attributeNamesById);
            TakeOffSetReferenceName = takeOffSetReferenceName;
            IsDeleted = isDeleted;

            if (lineDto != null)
            {
                Id = lineDto.Id;
                LineNumber = lineDto.LineNumber;
                Comment = lineDto.Comment;
                Formula = lineDto.Formula;
                Define = lineDto.Define;
                Unit = lineDto.Unit;
                Total = lineDto.Total;

                if (lineDto.Formatting != null)
                {
                    IsBold = lineDto.Formatting.IsBold;
                    IsItalics = lineDto.Formatting.IsItalics;
                    IsUnderlined = lineDto.Formatting.IsUnderlined;
                    Highlight = lineDto.Formatting.Highlight;
                }
            }

            AttributeValues = (lineDto?.Attributes ?? Array.Empty<TakeOffLineAttributeDto>())
                .GroupBy(a => a.Id)
                .ToDictionary(g => g.Key, g => g.First().Value);
        }

        public Guid LockScope { get; }

        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        /// <summary>
        /// True for a line added on the client that the server has not stored yet.
        /// </summary>
        public bool IsNew { get; set; }

        public bool IsDeleted { get; set; }

        public string TakeOffSetReferenceName { get; }

        public string Comment { get; set; }

        public string Formula { get; set; }

        public string Define { get; set; }

        public string Unit { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public Color? Highlight { get; set; }

        public decimal? Total { get; set; }

        public IFormula<TakeOffLineCalculationContext> CompiledFormula { get; set; }

        public string FormulaError { get; set; }

        public Dictionary<string, IReferenceDefine> ReferencedDefines { get; } = new Dictionary<string, IReferenceDefine>();

        /// <summary>
        /// The line's attribute cells keyed by attribute id.
        /// </summary>
        public Dictionary<Guid, TakeOffLineAttributeViewModel> Attributes { get; private set; } = new Dictionary<Guid, TakeOffLineAttributeViewModel>();

        /// <summary>
        /// The attribute values keyed by attribute id. Setting it rebuilds Attributes: one entry
        /// per attribute of the set (value null where the map has none), plus any id in the map.
        /// </summary>
        public Dictionary<Guid, decimal?> AttributeValues
        {
            get => Attributes.ToDictionary(k => k.Key, v => v.Value.Value);
            set
            {
                var values = value ?? new Dictionary<Guid, decimal?>();
                var attributes = new Dictionary<Guid, TakeOffLineAttributeViewModel>();
                foreach (var id in _attributeNamesById.Keys.Union(values.Keys))
                {
                    _attributeNamesById.TryGetValue(id, out var name);
                    values.TryGetValue(id, out var attributeValue);
                    attributes[id] = new TakeOffLineAttributeViewModel(new TakeOffLineAttributeDto
                    {
                        Id = id,
                        Name = name,
                        Value = attributeValue
                    });
                }

                Attributes = attributes;
                NotifyOfPropertyChange(nameof(AttributeValues));
            }
        }

        IDictionary<Guid, decimal?> ITakeOffLine.AttributeValues => AttributeValues;

        /// <summary>
        /// Sets one attribute value; an id the line doesn't know yet is added.
        /// </summary>
        public void SetAttributeValue(Guid attributeId, decimal? value)
        {
            if (!Attributes.TryGetValue(attributeId, out var attribute))
            {
                _attributeNamesById.TryGetValue(attributeId, out var name);
                attribute = new TakeOffLineAttributeViewModel(new TakeOffLineAttributeDto { Id = attributeId, Name = name });
                Attributes[attributeId] = attribute;
            }

            attribute.Value = value;
            NotifyOfPropertyChange(nameof(AttributeValues));
        }

        /// <summary>
        /// Announces the (rewritten) formula text again, so the view and the next calculation take
        /// it up; the old compiled formula and its error no longer apply.
        /// </summary>
        public void AssignFormula()
        {
            CompiledFormula = null;
            FormulaError = null;
            NotifyOfPropertyChange(nameof(Formula));
        }

        public void ResetReferencedDefines()
        {
            ReferencedDefines.Clear();
        }

        /// <summary>
        /// Only the calculated total can't be edited on a line.
        /// </summary>
        public bool IsFieldReadOnly(string fieldName)
        {
            return fieldName == nameof(Total) || IsDeleted;
        }

        public delegate TakeOffLineViewModel Factory(Guid lockScope, TakeOffLineDto lineDto,
            IDictionary<Guid, string> attributeNamesById, string takeOffSetReferenceName, bool isDeleted);
    }
}
