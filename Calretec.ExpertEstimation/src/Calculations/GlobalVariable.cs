/*
 * A named decimal Variable that also carries a description and an optional reference; the
 * name-only constructor leaves the value, description and reference at their defaults.
 */
namespace Calretec.ExpertEstimation.Calculations
{
    public class GlobalVariable : Variable
    {
        public GlobalVariable(string name)
            : base(name)
        {
        }

        public GlobalVariable(string name, decimal value, string description, string reference = null)
            : base (name, value)
        {
            Description = description;
            Reference = reference;
        }
       
        public string Description { get; set; }
        public string Reference { get; set; }

    }
}
