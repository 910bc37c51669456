/*
 * Attaches one code string to a field as metadata that can be read through reflection.
 */
namespace Calretec.ExpertEstimation.Attributes;
[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false)]
public sealed class CodeAttribute : System.Attribute
{
    public CodeAttribute(string code)
    {
        Code = code;
    }

    /// <summary>
    /// Set only by the constructor, which stores the argument unchecked.
    /// </summary>
    public string Code { get; private set; }
}
