/*
 * Copies a unit's name and its seven availability flags from a server policies unit DTO into
 * settable properties. The copy is taken once in the constructor, and nothing here reads the DTO
 * again, so later changes to the DTO are not seen.
 */
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ServerPolicies;

public class ServerPoliciesUnitDataModel
{
   public ServerPoliciesUnitDataModel(
      ServerPoliciesUnitDto unitDto)
   {
      UnitName = unitDto.UnitName;
      AvailableToDirectCost = unitDto.AvailableToDirectCost;
      AvailableToOverheadCost = unitDto.AvailableToOverheadCost;
      AvailableToBaseResources = unitDto.AvailableToBaseResources;
      AvailableToGroupResources = unitDto.AvailableToGroupResources;
      // Two flags take different names here: the DTO's AvailableToMatrices and AvailableToCodes
      // feed AvailableToMatrixItems and AvailableToCodeSets.
      AvailableToMatrixItems = unitDto.AvailableToMatrices;
      AvailableToCodeSets = unitDto.AvailableToCodes;
      AvailableToTakeOff = unitDto.AvailableToTakeOff;
   }

   public string UnitName { get; set; }

   public bool AvailableToDirectCost { get; set; }

   public bool AvailableToOverheadCost { get; set; }

   public bool AvailableToBaseResources { get; set; }

   public bool AvailableToGroupResources { get; set; }
    
   public bool AvailableToMatrixItems { get; set; }

   public bool AvailableToCodeSets { get; set; }

   public bool AvailableToTakeOff { get; set; }
}
