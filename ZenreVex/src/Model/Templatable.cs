using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// Options of type T as a cell uses them: its own Value, and the id of the template they were
    /// taken from (0 for none).
    /// </summary>
    [ProtoContract]
    public class Templatable<T>
    {
        [ProtoMember(1)]
        public int TemplateId;
        [ProtoMember(2)]
        public T Value;

        public Templatable()
        {
        }

        public Templatable(T value)
        {
            Value = value;
        }
    }
}
