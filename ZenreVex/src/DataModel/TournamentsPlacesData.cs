/*
 * Counts finishing places across tournaments and reports each place's share of all recorded places
 * as a percentage.
 */
using Common;

namespace ZenreVex.DataModel
{
    public class TournamentsPlacesData
    {
        /// <summary>
        /// Must be allocated by the caller with at least 12 slots: index 0 receives place 0,
        /// indexes 1 to 10 their own place, and index 11 every place above 10.
        /// </summary>
        public int[] PlaceCounts;
        public int TotalPlaces;
        public TournamentsPlacesData AddPlace(int place)
        {
            if (place < 0)
                throw new System.ArgumentException($"place can't be {place}");

            // Places above 10 share the last bucket, so place 15 and place 40 both increment
            // PlaceCounts[11]; the instance is returned so calls can be chained.
            PlaceCounts[place < 11 ? place : 11]++;
            TotalPlaces++;

            return this;
        }

        /// <summary>
        /// Uses the same bucketing as AddPlace; a negative place is not checked here and indexes
        /// out of range.
        /// </summary>
        public int GetPlaceCount(int place) => PlaceCounts[place < 11 ? place : 11];

        /// <summary>
        /// Each share returns 0 when no places are recorded, otherwise count / total × 100 passed
        /// through Rounded(1): 3 first places among 12 gives 25.
        /// </summary>
        public double Places1st => TotalPlaces == 0 ? 0 : (GetPlaceCount(1) / (double)TotalPlaces * 100).Rounded(1);
        public double Places2st => TotalPlaces == 0 ? 0 : (GetPlaceCount(2) / (double)TotalPlaces * 100).Rounded(1);
        public double Places3st => TotalPlaces == 0 ? 0 : (GetPlaceCount(3) / (double)TotalPlaces * 100).Rounded(1);
        public double Places4st => TotalPlaces == 0 ? 0 : (GetPlaceCount(4) / (double)TotalPlaces * 100).Rounded(1);
        public double Places5st => TotalPlaces == 0 ? 0 : (GetPlaceCount(5) / (double)TotalPlaces * 100).Rounded(1);
        public double Places6st => TotalPlaces == 0 ? 0 : (GetPlaceCount(6) / (double)TotalPlaces * 100).Rounded(1);
        public double Places7st => TotalPlaces == 0 ? 0 : (GetPlaceCount(7) / (double)TotalPlaces * 100).Rounded(1);
        public double Places8st => TotalPlaces == 0 ? 0 : (GetPlaceCount(8) / (double)TotalPlaces * 100).Rounded(1);
        public double Places9st => TotalPlaces == 0 ? 0 : (GetPlaceCount(9) / (double)TotalPlaces * 100).Rounded(1);
        public double Places10st => TotalPlaces == 0 ? 0 : (GetPlaceCount(10) / (double)TotalPlaces * 100).Rounded(1);
        public double Places11Higher => TotalPlaces == 0 ? 0 : (GetPlaceCount(11) / (double)TotalPlaces * 100).Rounded(1);

    }
}
