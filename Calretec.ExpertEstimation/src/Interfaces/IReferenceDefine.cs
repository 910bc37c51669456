namespace Calretec.ExpertEstimation.Interfaces
{
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Reference Define interface.
    /// </summary>
    public interface IReferenceDefine : IGetPersisted
    {
        /// <summary> Gets the scope of the define. </summary>
        DefinedValueType Scope { get; }

        /// <summary> Gets the name of the reference.</summary>
        string Name { get; }

        /// <summary> Gets the description of the reference.</summary>
        string Description { get; }
        
        /// <summary> Gets the text of the reference.</summary>       
        string Reference { get; }

        /// <summary> Gets the value of the reference.</summary>
        decimal Value { get; }
    }
}
