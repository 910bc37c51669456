/*
 * Exposes a code set's id, name, description, calculation and allocation settings and reference as
 * a response model implementing ICodeSetBase, built from a CodeSetDto.
 */
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class CodeSetResponseModel : ICodeSetBase
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool ValuesCalculatedBasedOnSpreadResults { get; set; }

        public CodeSetInheritAllocationsMode InheritAllocationsMode { get; set; }

        public string Reference { get; set; }

        public CodeSetResponseModel()
        {
        }

        /// <summary>
        /// There is no null check, so dto must be non-null before its members are read.
        /// </summary>
        public CodeSetResponseModel(
            CodeSetDto dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            Description = dto.Description;
            ValuesCalculatedBasedOnSpreadResults = dto.ValuesCalculatedBasedOnSpreadResults;
            InheritAllocationsMode = dto.InheritAllocationsMode;
            Reference = dto.Reference;
        }

        /// <summary>
        /// Returns a deferred Select, so new models are built each time the result is enumerated.
        /// CodeSetsResponseModel calls ToArray once to fix one set of instances.
        /// </summary>
        public static IEnumerable<CodeSetResponseModel> Create(
            IReadOnlyCollection<CodeSetDto> dtos)
        {
            return dtos.Select(dto => new CodeSetResponseModel(dto));
        }
    }
}
