using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// A popup of a popup profile.
    /// </summary>
    [ProtoContract]
    public class Popup : ProtoObject
    {
        [ProtoMember(1)]
        public List<StatPage> StatPages = new List<StatPage>();

        /// <summary>
        /// The popup's background colour, as "#AARRGGBB".
        /// </summary>
        [ProtoMember(2)]
        public string Background;

        [ProtoMember(3)]
        public PopupTabsPlacement TabsPlacement;

        [ProtoMember(4)]
        public bool IsSmallerTabsSize;

        /// <summary>
        /// The items of every page, and of the popups that items hold, depth first.
        /// </summary>
        public IEnumerable<StatPageItem> GetAllStatPageItems()
        {
            foreach (var item in StatPages.SelectMany(x => x.Items))
            {
                yield return item;
                if (item.Content is Popup popup)
                    foreach (var inner in popup.GetAllStatPageItems())
                        yield return inner;
            }
        }

        /// <summary>
        /// The cells of every stats table in the popup.
        /// </summary>
        public IEnumerable<StatsTableCell> GetAllCells()
        {
            return GetAllStatPageItems().Select(x => x.Content).OfType<StatsTable>().SelectMany(x => x.Cells);
        }
    }
}
