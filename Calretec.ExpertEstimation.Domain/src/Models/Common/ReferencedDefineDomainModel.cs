/*
 * Mutable record of a referenced define, holding its scope, name, description, reference text and
 * decimal value; the constructor sets all five and each stays writable afterwards.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Models.Common
{
   public class ReferencedDefineDomainModel: IReferencedDefineDomainModel
   {
      public ReferencedDefineDomainModel(DefinedValueType scope, string name, string description, string reference, decimal value)
      {
         Scope = scope;
         Name = name;
         Description = description;
         Reference = reference;
         Value = value;
      }
      public DefinedValueType Scope { get; set; }
      public string Name { get; set; }
      public string Description { get; set; }
      public string Reference { get; set; }
      public decimal Value { get; set; }
   }
}
