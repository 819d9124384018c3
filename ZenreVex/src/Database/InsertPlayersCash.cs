using System.Collections.Generic;
using System.Text;
using Npgsql;

namespace ZenreVex.Database
{
    /// <summary>
    /// A batch of new players for the players table: Add queues them, Execute writes them in one
    /// statement.
    /// </summary>
    public class InsertPlayersCash
    {
        private readonly StringBuilder _bulkStr = new StringBuilder();
        private readonly List<NpgsqlParameter> _parameters = new List<NpgsqlParameter>();

        public virtual void Add(Player player)
        {
            GetBulkStr(player);
        }

        /// <summary>
        /// Appends the player's row of placeholders to the VALUES list and his values to the
        /// parameters.
        /// </summary>
        public virtual void GetBulkStr(Player player)
        {
            int n = _parameters.Count;
            if (_bulkStr.Length > 0)
                _bulkStr.Append(",");
            _bulkStr.Append($"(@p{n}, @p{n + 1}, @p{n + 2}, @p{n + 3}, @p{n + 4}, @p{n + 5}, @p{n + 6}, @p{n + 7})");

            _parameters.Add(new NpgsqlParameter<int>("p" + n, (int)player.Room));
            _parameters.Add(new NpgsqlParameter<string>("p" + (n + 1), player.Nickname));
            _parameters.Add(new NpgsqlParameter<int>("p" + (n + 2), player.BaseStats.VpipCases));
            _parameters.Add(new NpgsqlParameter<int>("p" + (n + 3), player.BaseStats.PfrCases));
            _parameters.Add(new NpgsqlParameter<int>("p" + (n + 4), player.BaseStats.VpipOpps));
            _parameters.Add(new NpgsqlParameter<int>("p" + (n + 5), player.BaseStats.LimpCases));
            _parameters.Add(new NpgsqlParameter<int>("p" + (n + 6), player.BaseStats.LimpOpps));
            _parameters.Add(new NpgsqlParameter<int>("p" + (n + 7), player.BaseStats.Hands));
        }

        /// <summary>
        /// Runs GetQuery with the queued parameters; the queue is emptied only when that succeeds.
        /// </summary>
        public virtual void Execute()
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(GetQuery(), connection))
            {
                command.Parameters.AddRange(_parameters.ToArray());
                command.ExecuteNonQuery();
            }

            _bulkStr.Clear();
            _parameters.Clear();
        }

        public virtual string GetQuery()
        {
            return "INSERT INTO players (room_id, nickname, vpip_cases, pfr_cases, vpip_opps, limp_cases, limp_opps, hands) VALUES " + _bulkStr;
        }
    }
}
