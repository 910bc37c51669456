/*
 * Turns cost estimates and their lines into plain autosave records, and turns saved lines back
 * into line DTOs. The estimate-level ToAutosaveModel copies one snapshot of the estimate and looks
 * up each line's resource name in a dictionary the caller supplies. The line-level ToAutosaveModel
 * does the same for a single CostEstimateLineDataModel. Highlight colours are held as
 * StorageColour byte sets, and ToStorageColour and ToColor convert them to and from nullable WPF
 * Color, keeping null as null. ToDto reverses the line mapping: Description goes back to Name, and
 * the Entered values go back to Quantity, Production and Number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

using CostEstimateLineDto = Calretec.ExpertEstimation.Dtos.CostEstimates.CostEstimateLineDto;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    /// <summary>
    /// One saved snapshot of an estimate; ToAutosaveModel fills CreatedDate from DateTime.Now,
    /// which is local time, and does not assign ProjectId, so it stays Guid.Empty unless set
    /// afterwards.
    /// </summary>
    public class CostEstimateAutosaveModel
    {
        public Guid ProjectId { get; set; }

        public Guid CostEstimateId { get; set; }

        public DateTime CreatedDate { get; set; }

        public CostEstimateCalculationMode Mode { get; set; }

        public EstimateRepresents EstimateRepresents { get; set; }

        /// <summary>
        /// Built in the same order as the source estimate's Lines sequence.
        /// </summary>
        public CostEstimateLineAutosaveModel[] Lines { get; set; }
    }

    /// <summary>
    /// One saved line, holding only primitive, string and byte-colour values rather than the WPF
    /// Color and MatrixItemIdentifier types used by the data and DTO models.
    /// </summary>
    public class CostEstimateLineAutosaveModel
    {
        public Guid Id { get; set; }

        /// <summary>
        /// The matrix identifier is saved as this pair of names; ToDto rebuilds an identifier only
        /// when both are non-null.
        /// </summary>
        public string MatrixName { get; set; }

        public string MatrixItemName { get; set; }

        /// <summary>
        /// Null means the line had no highlight; ToDto maps it back to a null Color.
        /// </summary>
        public StorageColour Highlight { get; set; }

        public bool IsBold { get; set; }

        public bool IsUnderlined { get; set; }

        public bool IsItalics { get; set; }

        public string Tags { get; set; }
        
        public string Description { get; set; }
        
        public int LineNumber { get; set; }

        /// <summary>
        /// The three Entered values map to the DTO's Quantity, Production and Number respectively.
        /// </summary>
        public decimal? EnteredQuantity { get; set; }

        public decimal? EnteredProduction { get; set; }

        public decimal? EnteredNumber { get; set; }

        public Guid? ResourceId { get; set; }

        /// <summary>
        /// Filled only by the estimate-level conversion from the resource dictionary; ToDto does
        /// not carry it into the DTO.
        /// </summary>
        public string ResourceName { get; set; }

        public string Formula { get; set; }

        public bool IsExcluded { get; set; }

        public CostEstimateLineDto ToDto()
        {
            // Example: MatrixName "M1" with a null MatrixItemName gives a null
            // MatrixItemIdentifier, not a partial one.
            var costEstimateLineDto = new CostEstimateLineDto
            {
                Id = Id,
                Formula = Formula,
                Name = Description,
                Highlight = Highlight.ToColor(),
                MatrixItemIdentifier = MatrixItemName == null || MatrixName == null ? null : new MatrixItemIdentifier(MatrixName, MatrixItemName),
                IsExcluded = IsExcluded,
                IsItalics = IsItalics,
                IsUnderlined = IsUnderlined,
                IsBold = IsBold,
                Tags = Tags,
                ResourceId = ResourceId,
                Number = EnteredNumber,
                Quantity = EnteredQuantity,
                Production = EnteredProduction,
                LineNumber = LineNumber
            };

            return costEstimateLineDto;
        }
    }

    /// <summary>
    /// ARGB colour split into four separate bytes so it can be stored without the WPF Color type.
    /// </summary>
    public class StorageColour
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }
    }

    public static class CostEstimateAutosaveExtensions
    {
        /// <summary>
        /// Copies each channel byte as is, so converting the result back with ToColor gives the
        /// same colour.
        /// </summary>
        public static StorageColour ToStorageColour(this Color? color)
        {
            if (color == null)
                return null;

            return new StorageColour
            {
                A = color.Value.A,
                R = color.Value.R,
                G = color.Value.G,
                B = color.Value.B,
            };
        }

        /// <summary>
        /// Color.FromArgb takes alpha first; for example, A 255, R 0, G 128, B 0 gives an opaque
        /// green.
        /// </summary>
        public static Color? ToColor(this StorageColour storageColor)
        {
            if (storageColor == null)
                return null;

            return Color.FromArgb(storageColor.A, storageColor.R, storageColor.G, storageColor.B);
        }

        /// <summary>
        /// The Highlight conversion inside the lambda gives the same result as ToStorageColour.
        /// ResourceName comes from ResolveResourceName, so a line whose resource is missing from
        /// the dictionary is saved with a null name.
        /// </summary>
        public static CostEstimateAutosaveModel ToAutosaveModel(this ICostEstimate costEstimate, Dictionary<Guid, string> resourceNamesById)
        {
            return new CostEstimateAutosaveModel
            {
                CreatedDate = DateTime.Now,
                CostEstimateId = costEstimate.Id,
                EstimateRepresents = costEstimate.EstimateRepresents,
                Mode = costEstimate.Mode,
                Lines = costEstimate
                    .Lines
                    .Select(cel => new CostEstimateLineAutosaveModel
                    {
                        Id = cel.Id,
                        EnteredNumber = cel.EnteredNumber,
                        EnteredProduction = cel.EnteredProduction,
                        EnteredQuantity = cel.EnteredQuantity,
                        Formula = cel.Formula,
                        Highlight = cel.Highlight == null ? null : new StorageColour {A = cel.Highlight.Value.A, R = cel.Highlight.Value.R, G = cel.Highlight.Value.G, B = cel.Highlight.Value.B},
                        IsBold = cel.IsBold,
                        IsExcluded = cel.IsExcluded,
                        IsUnderlined = cel.IsUnderlined,
                        IsItalics = cel.IsItalics,
                        ResourceId = cel.ResourceId,
                        ResourceName = ResolveResourceName(cel.ResourceId, resourceNamesById),
                        Description = cel.Description,
                        LineNumber = cel.LineNumber,
                        Tags = cel.Tags,
                        MatrixName = cel.MatrixItemIdentifier?.MatrixName,
                        MatrixItemName = cel.MatrixItemIdentifier?.MatrixItemName,
                    })
                    .ToArray()
            };
        }

        /// <summary>
        /// Returns the mapped name only when the id passes the IsNullOrEmpty check and the
        /// dictionary contains it, and null otherwise. A null dictionary throws once an id gets
        /// past the first check.
        /// </summary>
        public static string ResolveResourceName(Guid? resourceId, IDictionary<Guid, string> resourceNamesById)
        {
            return !resourceId.IsNullOrEmpty() && resourceNamesById.ContainsKey(resourceId.Value) ? resourceNamesById[resourceId.Value] : null;
        }

        /// <summary>
        /// Leaves ResourceName null because no resource dictionary is available here. ResourceUnit
        /// from the line model is not saved.
        /// </summary>
        public static CostEstimateLineAutosaveModel ToAutosaveModel(this CostEstimateLineDataModel model)
        {
            return new CostEstimateLineAutosaveModel
            {
                Id = model.Id,
                LineNumber = model.LineNumber,
                Description = model.Name,
                Formula = model.Formula,
                ResourceId = model.ResourceId,
                MatrixName = model.MatrixItemIdentifier?.MatrixName,
                MatrixItemName = model.MatrixItemIdentifier?.MatrixItemName,
                Tags = model.Tags,
                EnteredQuantity = model.Quantity,
                EnteredProduction = model.Production,
                EnteredNumber = model.Number,

                IsBold = model.IsBold,
                IsUnderlined = model.IsUnderlined,
                IsItalics = model.IsItalics,
                Highlight = ToStorageColour(model.Highlight),
                IsExcluded = model.IsExcluded
            };
        }
    }
}
