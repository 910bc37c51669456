using System;
using System.ComponentModel.Composition;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Metadata of a paste strategy: the clipboard format it pastes and the PasteData type
    /// (so the grid it pastes into).
    /// </summary>
    public interface IPasteMetadata
    {
        ClipboardDataFormats Format { get; }
        Type PasteDataType { get; }
    }

    public interface IPasteStrategy
    {
        void Execute(Guid lockScope, object pasteData);
    }

    /// <summary>
    /// Names the clipboard format a paste strategy handles. PasteDataType is the PasteData type
    /// the strategy's Paste takes (see PasteStrategy.GetPasteDataType).
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PasteStrategyAttribute : Attribute, IPasteMetadata
    {
        public PasteStrategyAttribute(ClipboardDataFormats format)
        {
            Format = format;
        }

        public ClipboardDataFormats Format { get; }

        public Type PasteDataType { get; set; }
    }

    public abstract class PasteStrategy<TPasteData> : IPasteStrategy
    {
        public void Execute(Guid lockScope, object pasteData) => Paste(lockScope, (TPasteData)pasteData);

        public abstract void Paste(Guid lockScope, TPasteData pasteData);

        /// <summary>
        /// The PasteData type a strategy class pastes (the type argument of its PasteStrategy base).
        /// </summary>
        public static Type GetPasteDataType(Type strategyType)
        {
            for (var type = strategyType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(PasteStrategy<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }
    }
}
