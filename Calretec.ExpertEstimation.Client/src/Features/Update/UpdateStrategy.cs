using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.Update
{
    /// <summary>
    /// Names the field (or flags of fields) an update strategy serves; read as IUpdateMetadata
    /// when the strategies are resolved with Autofac metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class UpdateStrategyAttribute : Attribute, IUpdateMetadata
    {
        /// <summary>
        /// The field type is the type of the field value (its enum).
        /// </summary>
        public UpdateStrategyAttribute(object field) : this(field.GetType(), field)
        {
        }

        public UpdateStrategyAttribute(Type fieldType, object field)
        {
            FieldType = fieldType;
            Field = field;
        }

        public Type FieldType { get; }
        public object Field { get; }
    }

    /// <summary>
    /// Typed base of the update strategies: casts the untyped items and field of
    /// IUpdateStrategy.Execute to the view model and field types the strategy works on.
    /// </summary>
    public abstract class UpdateStrategy<TItem, TField> : IUpdateStrategy
    {
        public void Execute(Guid lockScope, object[] items, object field, object[] values, object[] oldValues)
        {
            Update(lockScope, items.Cast<TItem>().ToArray(), (TField)field, values, oldValues);
        }

        public abstract void Update(Guid lockScope, TItem[] items, TField field, object[] values, object[] oldValues);
    }
}
