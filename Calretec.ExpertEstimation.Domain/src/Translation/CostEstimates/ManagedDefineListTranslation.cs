/*
 * Converts a list of managed defines between the entity, domain model and DTO forms, mapping each
 * define through ManagedDefineTranslation and keeping their order. The ToDtoWithValues overloads
 * also attach spreadsheet values. Each define is looked up first by its SpreadsheetId and then by
 * its SpreadsheetNamedReference in a nested dictionary. When no spreadsheet entry applies, it
 * falls back to the plain DTO.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimates
{
    public static class ManagedDefineListTranslation
    {
        /// <summary>
        /// Both ToDto overloads pass 0 as the first constructor argument and translate each define
        /// in order.
        /// </summary>
        public static ManagedDefineListDto ToDto(IManagedDefinesDomainModel managedDefineList) => new(0, managedDefineList.Defines.Select(ManagedDefineTranslation.ToDto).ToList());
        
        public static ManagedDefineListDto ToDto(IManagedDefines managedDefineList) => new(0, managedDefineList.Defines.Select(ManagedDefineTranslation.ToDto).ToList());

        public static ManagedDefinesDomainModel ToDomainModel(IManagedDefines managedDefines) 
            => new(managedDefines.Defines.Select(ManagedDefineTranslation.ToDomainModel));
        
        public static IManagedDefines ToEntity(IManagedDefinesDomainModel managedDefines) 
            => new ManagedDefines(managedDefines.Defines.Select(ManagedDefineTranslation.ToEntity));

        /// <summary>
        /// Built with the object initializer, so only ManagedDefines is set and the other
        /// properties keep their defaults; the result is never null despite the nullable return
        /// type.
        /// </summary>
        public static ManagedDefineListDto? ToDtoWithValues(IManagedDefinesDomainModel managedDefinesList, Dictionary<Guid, Dictionary<string,decimal>> spreadsheetValuesByNameBySpreadsheetId) {
            return new ManagedDefineListDto {
                ManagedDefines = managedDefinesList.Defines.Select(managedDefine => GetManagedDefineDto(managedDefine, spreadsheetValuesByNameBySpreadsheetId)).ToList(),
            };
        }
        
        public static ManagedDefineListDto? ToDtoWithValues(IManagedDefines managedDefinesList, Dictionary<Guid, Dictionary<string,decimal>> spreadsheetValuesByNameBySpreadsheetId) {
            return new ManagedDefineListDto {
                ManagedDefines = managedDefinesList.Defines.Select(managedDefine => GetManagedDefineDto(managedDefine, spreadsheetValuesByNameBySpreadsheetId)).ToList(),
            };
        }

        /// <summary>
        /// Example: a define with SpreadsheetId G and reference "Rate", given {G: {"Rate": 12.5}},
        /// gets 12.5. If G is present but "Rate" is not, GetValueOrDefault supplies 0, which looks
        /// the same as a stored zero. An empty SpreadsheetId, or an id missing from the outer
        /// dictionary, gives the plain DTO with no spreadsheet value.
        /// </summary>
        private static ManagedDefineDto GetManagedDefineDto(IManagedDefineDomainModel managedDefine,
            Dictionary<Guid, Dictionary<string, decimal>> spreadsheetValuesByNameBySpreadsheetId) {
            if (managedDefine.SpreadsheetId == Guid.Empty || !spreadsheetValuesByNameBySpreadsheetId.TryGetValue(managedDefine.SpreadsheetId,
                    out var spreadsheetValuesByName)) return ManagedDefineTranslation.ToDto(managedDefine);

            return ManagedDefineTranslation.ToDtoWithSpreadsheetValue(managedDefine,
                spreadsheetValuesByName.GetValueOrDefault(managedDefine.SpreadsheetNamedReference));
        }

        /// <summary>
        /// Entity overload with the same lookup and fallback rules as the domain model version.
        /// </summary>
        private static ManagedDefineDto GetManagedDefineDto(IManagedDefine managedDefine,
            Dictionary<Guid, Dictionary<string, decimal>> spreadsheetValuesByNameBySpreadsheetId) {
            if (managedDefine.SpreadsheetId == Guid.Empty || !spreadsheetValuesByNameBySpreadsheetId.TryGetValue(managedDefine.SpreadsheetId,
                    out var spreadsheetValuesByName)) return ManagedDefineTranslation.ToDto(managedDefine);

            return ManagedDefineTranslation.ToDtoWithSpreadsheetValue(managedDefine,
                spreadsheetValuesByName.GetValueOrDefault(managedDefine.SpreadsheetNamedReference));
        }
    }
}
