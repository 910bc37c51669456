using System;
using System.ComponentModel.Composition;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Names the drag data format(s) and the drop operation a drag-drop strategy handles.
    /// DragDropDataType is the DropData type the strategy takes (see DragDropStrategy.GetDropDataType).
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DragDropStrategyAttribute : Attribute, IDragDropMetadata
    {
        public DragDropStrategyAttribute(DragDropDataFormats format, DropOperation dropOperation = DropOperation.Unspecified)
        {
            Format = format;
            DropOperation = dropOperation;
        }

        public DragDropDataFormats Format { get; }

        public DropOperation DropOperation { get; }

        public Type DragDropDataType { get; set; }
    }

    /// <summary>
    /// Typed base of the drag-drop strategies: casts the untyped drop data of
    /// IDragDropStrategy.Execute to the DropData type the strategy handles.
    /// </summary>
    public abstract class DragDropStrategy<TDropData> : IDragDropStrategy
    {
        public void Execute(Guid lockScope, object dropData) => HandleDroppedData(lockScope, (TDropData)dropData);

        public abstract void HandleDroppedData(Guid lockScope, TDropData dropData);

        /// <summary>
        /// The DropData type a strategy class takes (the type argument of its DragDropStrategy base).
        /// </summary>
        public static Type GetDropDataType(Type strategyType)
        {
            for (var type = strategyType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(DragDropStrategy<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }
    }

    /// <summary>
    /// One drop onto a grid: the dragged data, the row it was dropped on and the line number new
    /// lines are inserted at.
    /// </summary>
    public class DropData<TTarget, TSourceData>
    {
        public DragDropDataFormats Format { get; set; }

        public TTarget Target { get; set; }

        public TSourceData SourceData { get; set; }

        public int InsertAtLineNumber { get; set; }
    }
}
