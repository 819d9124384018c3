using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.DataModel
{
    public static class BoardGroupStatDataExtensions
    {
        /// <summary>
        /// The first data matching the predicate, or a new empty data of the board group, which is
        /// added to the list.
        /// </summary>
        public static BoardGroupStatData GetOrCreate(this List<BoardGroupStatData> datas, Func<BoardGroupStatData, bool> predicate, ushort boardGroupId)
        {
            var data = datas.FirstOrDefault(predicate);
            if (data == null)
            {
                data = new BoardGroupStatData { BoardGroupId = boardGroupId };
                datas.Add(data);
            }
            return data;
        }
    }
}
