using System;
using System.ComponentModel.Composition;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Names the dragged data type (the data object format) a drop validation checks. TargetType is
    /// the row type it validates drops onto; left null it is the type argument of the
    /// validation's DropValidationBase.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DropValidationAttribute : Attribute, IDropValidationMetadata
    {
        public DropValidationAttribute(Type dataFormat)
        {
            SourceType = dataFormat;
        }

        public Type SourceType { get; }

        public Type TargetType { get; set; }
    }
}
