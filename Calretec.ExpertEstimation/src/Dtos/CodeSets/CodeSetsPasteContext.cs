/*
 * Records the id each pasted item was given during a code-set paste, keyed by the pasted item's
 * Guid, alongside the code sets being pasted. Matrix mappings come from two sources and must be
 * added in order. The public two-argument PopulateMatrixLookups first runs the response overload,
 * which replaces both matrix dictionaries outright. It then runs the clipboard overload, which
 * only adds keys not already present. Reversing the calls would let the replacement discard the
 * clipboard entries.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.WebServices.Matrices;
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Dtos.CodeSets
{
    [ProtoContract]
    [DataContract]
    public class CodeSetsPasteContext
    {
        [ProtoMember(1)]
        [DataMember]
        public List<CodeSetPasteRequest> CodeSets { get; set; } = new List<CodeSetPasteRequest>();

        [ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, ItemIdLookupsContext> DirectItemIdLookups { get; set; } = new();

        [ProtoMember(3)]
        [DataMember]
        public Dictionary<Guid, ItemIdLookupsContext> OverheadItemIdLookups { get; set; } = new();

        [ProtoMember(4)]
        [DataMember]
        public Dictionary<Guid, ItemIdLookupsContext> ResourceIdLookups { get; set; } = new();

        [ProtoMember(5)]
        [DataMember]
        public Dictionary<Guid, Guid> MatrixIdLookups { get; set; } = new();

        [ProtoMember(6)]
        [DataMember]
        public Dictionary<Guid, ItemIdLookupsContext> MatrixCostEstimateTemplateIdLookups { get; set; } = new();

        /// <summary>
        /// A null response is tolerated through the null-conditional access; its PasteResponses
        /// then reach an overload that returns at once on null.
        /// </summary>
        public void PopulateMatrixLookups(PasteAndUpdateMatricesResponse matrixPasteResponse,
            IReadOnlyCollection<MatrixClipboardModel> matricesToUpdate)
        {
            PopulateMatrixLookups(matrixPasteResponse?.PasteResponses);
            PopulateMatrixLookups(matricesToUpdate);
        }

        /// <summary>
        /// Adds mappings for clipboard matrices that already point at an existing matrix through
        /// MappedId. Existing keys are never overwritten, so earlier entries win: a matrix with Id
        /// X and MappedId Y adds the pair X to Y only when X is absent.
        /// </summary>
        private void PopulateMatrixLookups(IReadOnlyCollection<MatrixClipboardModel> matricesToUpdate)
        {
            if (matricesToUpdate == null || matricesToUpdate.Count == 0) return;
            
            foreach (var matrixToUpdate in matricesToUpdate)
            {
                // Skipping here also skips this matrix's templates, even those that have their own
                // MappedId.
                if (matrixToUpdate.MappedId == null)
                    continue;

                if (!MatrixIdLookups.ContainsKey(matrixToUpdate.Id))
                    MatrixIdLookups.Add(matrixToUpdate.Id, matrixToUpdate.MappedId.Value);

                foreach (var matrixCostEstimateTemplateClipboard in matrixToUpdate.CostEstimateTemplates)
                {
                    // Template entries added here carry an empty NewCostEstimateLineIdByPastedId
                    // map.
                    if (matrixCostEstimateTemplateClipboard.MappedId.HasValue && !MatrixCostEstimateTemplateIdLookups.ContainsKey(matrixCostEstimateTemplateClipboard.Id))
                    {
                        var itemIdLookupsContext = new ItemIdLookupsContext
                        {
                            PastedId = matrixCostEstimateTemplateClipboard.Id,
                            NewItemId = matrixCostEstimateTemplateClipboard.MappedId.Value
                        };
                        MatrixCostEstimateTemplateIdLookups.Add(matrixCostEstimateTemplateClipboard.Id, itemIdLookupsContext);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns new dictionaries instead of merging, which discards any entries present before
        /// the call; null or empty input leaves both dictionaries untouched.
        /// </summary>
        public void PopulateMatrixLookups(IReadOnlyCollection<MatrixPasteResponseDto> matrixPasteResponseDtos)
        {
            if (matrixPasteResponseDtos == null || matrixPasteResponseDtos.Count == 0) return;

            MatrixIdLookups = matrixPasteResponseDtos.ToDictionaryWithCapacity(
                item => item.PastedId,
                item => item.NewItemId);

            // Template mappings from all responses are flattened into one dictionary keyed by each
            // mapping's PastedId.
            MatrixCostEstimateTemplateIdLookups = matrixPasteResponseDtos.SelectMany(item => item.MatrixCostEstimateTemplateMapping).ToDictionaryWithCapacity(
                item => item.PastedId);
        }
    }

    /// <summary>
    /// Holds one old-to-new id pair for a pasted item, plus a map from each pasted cost estimate
    /// line id to its new id.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ItemIdLookupsContext
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid PastedId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid NewItemId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Dictionary<Guid, Guid> NewCostEstimateLineIdByPastedId { get; set; } = new();
    }
}
