using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// The user's nickname in each room, taken from the latest imported hand that shows it.
    /// Stored as one file through protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigHeronames : global::Common.SingleFileObject<ConfigHeronames>
    {
        private static ConfigHeronames config;

        public static ConfigHeronames I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigHeronames().Load());
            }
        }

        [ProtoMember(1)]
        public Dictionary<Rooms, string> Heronames = new Dictionary<Rooms, string>();

        /// <summary>
        /// Null when no hand of the room has shown the hero yet.
        /// </summary>
        public string GetHeroname(Rooms room)
        {
            lock (Heronames)
                return Heronames.GetValue(room);
        }

        public void SetHeroname(Rooms room, string heroname)
        {
            lock (Heronames)
                Heronames[room] = heroname;
        }

        /// <summary>
        /// Keeps the hero name of every auto-imported hand that shows one.
        /// </summary>
        public void SubscribeToAutoImport()
        {
            Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandAutoImported);
        }

        private void OnHandAutoImported(Hand hand)
        {
            if (hand.Heroname == null || hand.Heroname == GetHeroname(hand.Room)) return;

            SetHeroname(hand.Room, hand.Heroname);
            Save();
        }
    }
}
