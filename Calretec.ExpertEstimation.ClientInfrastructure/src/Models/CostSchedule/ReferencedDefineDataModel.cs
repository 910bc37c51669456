using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule
{
    /// <summary>
    /// A define a schedule item's formula referenced, with the value it had in the last calculation.
    /// </summary>
    public class ReferencedDefineDataModel : IReferenceDefine
    {
        public ReferencedDefineDataModel(ReferencedDefineDto dto)
        {
            Scope = dto.Scope;
            Name = dto.Name;
            Description = dto.Description;
            Reference = dto.Reference;
            Value = dto.Value;
        }

        public DefinedValueType Scope { get; }

        public string Name { get; }

        public string Description { get; }

        public string Reference { get; }

        public decimal Value { get; }
    }
}
