using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.Import;

namespace ZenreVex.Config
{
    /// <summary>
    /// Auto-import settings: the folders watched for hand history files and the other tracker's
    /// database server last chosen. Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigAutoImport : global::Common.SingleFileObject<ConfigAutoImport>
    {
        private static ConfigAutoImport config;

        public static ConfigAutoImport I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigAutoImport().Load());
            }
        }

        /// <summary>
        /// Null until a server is chosen.
        /// </summary>
        [ProtoMember(1)]
        public ServerConnection SideServerConnection;

        /// <summary>
        /// The folders, with their subfolders, whose new hand history files are imported.
        /// </summary>
        [ProtoMember(2)]
        public List<string> AutoImportFolders = new List<string>();

        /// <summary>
        /// Where imported hand history files are moved when EnableArchive is set.
        /// </summary>
        [ProtoMember(3)]
        public string ArchiveDirectory;

        [ProtoMember(4)]
        public bool EnableArchive;

        /// <summary>
        /// Hands are also read from the other tracker's database SideDatabaseName on
        /// SideServerConnection.
        /// </summary>
        [ProtoMember(5)]
        public bool EnableImportFromSideTracker;

        [ProtoMember(6)]
        public string SideDatabaseName;

        private ISideTrackerDbService _sideTrackerService;

        /// <summary>
        /// The service reading the other tracker's database, made on first use from the current
        /// settings.
        /// </summary>
        public ISideTrackerDbService SideTrackerService => _sideTrackerService ?? (_sideTrackerService = SideTrackersHelper.GetSideTrackerService(SideServerConnection, SideDatabaseName));

        /// <summary>
        /// Drops the service, so the next use reads the changed database settings.
        /// </summary>
        public void ResetSideTrackerService()
        {
            _sideTrackerService = null;
        }
    }
}
