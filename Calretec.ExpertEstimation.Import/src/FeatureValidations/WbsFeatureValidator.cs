/*
 * Reports that a project needs the WBS feature when any WBS field set has at least one code in any
 * of its six fields.
 */
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class WbsFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            // Any stops at the first field set with codes in Field1 to Field6; an empty WbsFields
            // array gives false.
            return project.Wbs.WbsFields.Any(f => 
                f.Field1.FieldCodes.Any() 
                || f.Field2.FieldCodes.Any() 
                || f.Field3.FieldCodes.Any() 
                || f.Field4.FieldCodes.Any() 
                || f.Field5.FieldCodes.Any() 
                || f.Field6.FieldCodes.Any()
            );
        }

        public string ValidationMessage => "WBS";
    }
}
