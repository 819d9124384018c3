/*
 * Collects players and writes their base statistics in one PostgreSQL UPDATE … FROM (VALUES …)
 * statement, matching rows on room id and nickname. Add records each player in the base class and
 * in a local set. GetQuery turns that set into one value tuple per player. Execute runs the base
 * execution only when players are pending, then empties the set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.Database
{
    public class UpdatePlayersCash : InsertPlayersCash
    {
        /// <summary>
        /// The HashSet relies on Player equality, so adding the same player twice yields one row.
        /// </summary>
        private readonly HashSet<Player> listForUpdate = new HashSet<Player>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Add(Player player)
        {
            base.Add(player);
            if (!listForUpdate.Contains(player))
            {
                listForUpdate.Add(player);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetBulkStr(Player player)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            // With no players, GetQuery would produce "VALUES )", which is not valid SQL.
            if (listForUpdate.Count > 0)
            {
                base.Execute();
                // If base.Execute throws, this line is skipped and the pending players remain for
                // the next call.
                listForUpdate.Clear();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetQuery()
        {
            var queryString = new StringBuilder();
            queryString.Append(@"
UPDATE players SET
vpip_cases =insvalues.vpip_cases,
pfr_cases = insvalues.pfr_cases,
vpip_opps = insvalues.vpip_opps,
limp_cases = insvalues.limp_cases,
limp_opps = insvalues.limp_opps,
hands = insvalues.hands
FROM( VALUES
");
            // Stays false until the first tuple is written, so a comma precedes every later tuple.
            // For two players the output is "\n(1,'a',…),\n(2,'b',…)".
            var isFirstValue = false;

            foreach (var player in listForUpdate)
            {
                if (!isFirstValue)
                {
                    queryString.Append("\n(");
                    isFirstValue = true;
                }
                else
                {
                    queryString.Append(",\n(");
                }

                // The tuple order must match the insvalues column list below: room as its integer
                // value, quoted nickname, then the six counters.
                queryString.Append((int) player.Room);
                queryString.Append(",'");
                queryString.Append(PgDatabaseHelper.ReplacePgChars(player.Nickname));
                queryString.Append("',");
                queryString.Append(player.BaseStats.VpipCases);
                queryString.Append(",");
                queryString.Append(player.BaseStats.PfrCases);
                queryString.Append(",");
                queryString.Append(player.BaseStats.VpipOpps);
                queryString.Append(",");
                queryString.Append(player.BaseStats.LimpCases);
                queryString.Append(",");
                queryString.Append(player.BaseStats.LimpOpps);
                queryString.Append(",");
                queryString.Append(player.BaseStats.Hands);
                queryString.Append(")");
            }

            // The alias names the tuple columns by position, and the WHERE clause joins on room_id
            // and nickname.
            queryString.Append(@") as insvalues (room_id, nickname, vpip_cases, pfr_cases, vpip_opps,limp_cases, limp_opps, hands)
WHERE 
players.room_id = insvalues.room_id AND players.nickname = insvalues.nickname");

            return queryString.ToString();
        }

    }
}
