using System;
using System.Collections.Generic;
using System.Linq;

namespace ClientServerCommon
{
    /// <summary>
    /// The number each packet type is sent under, so the receiver knows what it reads.
    /// </summary>
    public static class TypeIdHelper
    {
        private static readonly Dictionary<Type, int> TypeIds = new Dictionary<Type, int>
        {
            { typeof(AssymetricOpenedKeyRequest), 1 },
            { typeof(AssymetricOpenedKeyAnswer), 2 },
            { typeof(VersionInfoRequest), 3 },
            { typeof(VersionInfo), 4 },
            { typeof(TrialInfoRequest), 5 },
            { typeof(TrialInfoAnswer), 6 },
            { typeof(LicenseInfoRequest), 7 },
            { typeof(LicenseInfoAnswer), 8 },
            { typeof(LastUpdateFileRequest), 9 },
        };

        public static int GetTypeId(object packet)
        {
            return TypeIds[packet.GetType()];
        }

        /// <summary>
        /// The packet type sent under the number, or null for an unknown one.
        /// </summary>
        public static Type GetType(int typeId)
        {
            return TypeIds.FirstOrDefault(x => x.Value == typeId).Key;
        }
    }
}
