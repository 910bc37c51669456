/*
 * Extends GlobalVariable with the line number it belongs to; the name-only constructor leaves
 * LineNumber at zero and the other fields at their defaults.
 */
namespace Calretec.ExpertEstimation.Calculations
{
    public class LocalVariable : GlobalVariable
    {
        public LocalVariable(string name)
            : base(name)
        {
        }

        public LocalVariable(string name, decimal value, string description, int lineNumber, string reference = null)
            : base(name, value, description, reference)
        {
            LineNumber = lineNumber;
        }
    
        public int LineNumber { get; set; }
    }
}
