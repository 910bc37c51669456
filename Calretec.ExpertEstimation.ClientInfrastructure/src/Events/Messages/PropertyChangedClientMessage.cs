/*
 * Generic message naming a changed property of a source object of type T; both the source and the
 * property name are fixed at construction by private setters.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class PropertyChangedClientMessage<T> : ClientMessageBase
    {
        public PropertyChangedClientMessage(T source, string propertyName)
        {
            Source = source;
            PropertyName = propertyName;
        }

        public T Source { get; private set; }

        public string PropertyName { get; private set; }
    }
}
