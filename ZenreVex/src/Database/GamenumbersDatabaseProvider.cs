using System.Collections.Generic;
using Npgsql;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Reads the game numbers of the imported hands.
    /// </summary>
    public class GamenumbersDatabaseProvider
    {
        private NpgsqlCommand _command;

        /// <summary>
        /// The game numbers of the room's hands from <paramref name="from"/> (included) up to
        /// <paramref name="to"/> (excluded).
        /// </summary>
        public List<long> GetGamenmbBetweenAndPrev(Rooms room, long from, long to)
        {
            var numbers = new List<long>();
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(
                       "SELECT game_number FROM hands WHERE room_id = @room AND game_number >= @from AND game_number < @to",
                       connection))
            {
                command.Parameters.Add(new NpgsqlParameter<int>("room", (int)room));
                command.Parameters.Add(new NpgsqlParameter<long>("from", from));
                command.Parameters.Add(new NpgsqlParameter<long>("to", to));

                _command = command;
                try
                {
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            numbers.Add(reader.GetInt64(0));
                    }
                }
                finally
                {
                    _command = null;
                }
            }

            return numbers;
        }

        /// <summary>
        /// Cancels the read running in GetGamenmbBetweenAndPrev, if any; that call then throws.
        /// </summary>
        public void CancelCommand()
        {
            _command?.Cancel();
        }
    }
}
