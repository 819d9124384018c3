using System.Collections.Generic;
using Common;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A page of stats.
    /// </summary>
    [ProtoContract]
    public class StatPage : MultiEntity
    {
        [ProtoMember(1)]
        public List<StatPageItem> Items = new List<StatPageItem>();

        /// <summary>
        /// A deep copy sharing nothing with this page.
        /// </summary>
        public StatPage Clone()
        {
            return this.CloneByProto();
        }

        /// <summary>
        /// The title on the page's tab: its name.
        /// </summary>
        public string Title
        {
            get => Name;
            set => Name = value;
        }
    }
}
