/*
 * Holds an ordered list of managed defines and replaces it only after the incoming set passes
 * validation. The DTO overload translates each item to a domain model and passes the list to the
 * domain overload. That overload rejects duplicate order numbers, duplicate trimmed names and any
 * sequence not running from 1 without gaps, then swaps the stored list for the sorted input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions.CostEstimates.ManagedDefines;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using Calretec.ExpertEstimation.Utils;
using Environment = System.Environment;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
   public class ManagedDefinesDomainModel: IManagedDefinesDomainModel
   {
      private readonly List<IManagedDefineDomainModel> _defines;

      public ManagedDefinesDomainModel()
      {
         _defines = new List<IManagedDefineDomainModel>();
      }

      public ManagedDefinesDomainModel(IEnumerable<IManagedDefineDomainModel> defines)
      {
         _defines = defines.ToList();
      }

      public IEnumerable<IManagedDefineDomainModel> Defines => _defines;

      public void UpdateManagedDefines(List<IManagedDefineDomainModel> defines)
      {
         // A null domain list leaves the current defines untouched, unlike a null DTO list.
         if(defines == null)
         {
            return;
         }

         var hasDuplicateOrderNumbers
            = DuplicateDetectionHelper.DetectDuplicatesInCollection(defines, i => i.OrderNumber, out var duplicateOrderNumbers);

         if(hasDuplicateOrderNumbers)
         {
            throw new ManagedDefinesDuplicateOrderNumberException(duplicateOrderNumbers);
         }

         // Names are compared after trimming, so "Area" and "Area " count as duplicates.
         var hasDuplicateNames =
            DuplicateDetectionHelper.DetectDuplicatesInCollection(
               defines,
               i => i.Name.Trim(),
               out var duplicateNames);

         if(hasDuplicateNames)
         {
            throw new ManagedDefinesDuplicateNameException(duplicateNames);
         }

         var toSort = defines.OrderBy(define => define.OrderNumber)
                             .ToArray();

         // With duplicates already excluded, a first number of 1 and a last number equal to the
         // count force exactly 1..n; for 1, 2, 4 the last is 4 but the count is 3, so it throws.
         // An empty list skips these checks.
         if(toSort.Any())
         {
            if(toSort[0].OrderNumber != 1)
            {
               throw new ManagedDefinesMissingOrderNumberOneException();
            }

            if(toSort.Last().OrderNumber != toSort.Length)
            {
               throw new ManagedDefinesNonSequentialOrderNumbersException();
            }
         }

         // Clearing happens only after every check passes, so a rejected update keeps the previous
         // defines.
         _defines.Clear();
         _defines.AddRange(toSort);
      }

      public void UpdateManagedDefines(List<ManagedDefineDto> defines)
      {
         // A null DTO list becomes an empty one, which passes validation and clears all defines.
         var incomingDomainModels = defines?.Select(Translation.CostEstimates.ManagedDefineTranslation.ToDomainModel) ??
                                    Enumerable.Empty<IManagedDefineDomainModel>();
         var managedDefineDomainModels = new List<IManagedDefineDomainModel>(incomingDomainModels);
         UpdateManagedDefines(managedDefineDomainModels);
      }
   }
}
