using System;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace ZenreVex.Config
{
    /// <summary>
    /// How notes are shown: font sizes of the text and the date, and the colours ("#AARRGGBB") of
    /// text, date, background, separator and stat-note marker. Stored as one file through
    /// protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigNotes : global::Common.SingleFileObject<ConfigNotes>
    {
        private static ConfigNotes config;

        public static ConfigNotes I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigNotes().Load());
            }
        }

        [ProtoMember(1, IsRequired = true)]
        public double NotesFontSize = 12;

        [ProtoMember(2, IsRequired = true)]
        public string NotesForeground = "#FFFFFFFF";

        [ProtoMember(3, IsRequired = true)]
        public double DateFontSize = 10;

        [ProtoMember(4, IsRequired = true)]
        public string DateForeground = "#FF9E9E9E";

        [ProtoMember(5, IsRequired = true)]
        public string Background = "#FF2C2C2C";

        [ProtoMember(6, IsRequired = true)]
        public string SeparatorBrush = "#FF5C5C5C";

        [ProtoMember(7, IsRequired = true)]
        public string StatNoteMarkerBrush = "#FFFFC107";
    }
}
