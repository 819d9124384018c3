/*
 * Appends iPoker XML hand histories to an archive file. A new file first gets an XML declaration
 * and the general block cut from the first hand. Then each hand's game element is cut from its raw
 * HHString and written on its own line. Errors are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using ZenreVex.Config;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
	public class IPokerArchiveHelper
	{
		public static void WriteHandsIntoFile(string fileName, IEnumerable<Hand> hands)
        {
			Hand oldHand = null;
			StreamWriter sw = null;

			try
			{
				foreach (var hand in hands)
				{
					// The header is written only when the file is missing before the first hand,
					// so appending to an existing archive adds game elements only.
					if (oldHand == null && !File.Exists(fileName)) WriteHandBegin(fileName, hand);

					oldHand = hand;

					// The writer opens lazily, so an empty sequence never creates or opens the
					// file.
					if (sw == null) sw = File.AppendText(fileName);

					WtiteHand(sw, hand);
				}
			}
			catch(Exception ex)
			{
				Logger.Main.LogExceptionUnique("In WriteHandsIntoFile", ex, "writehands");
			}
			finally
			{
				sw?.Dispose();
			}
        }

        public static void WtiteHand(StreamWriter sw, Hand hand)
        {
            int nextStart = hand.HHString.IndexOf("<game gamecode=", StringComparison.Ordinal), nextEnd;

			// The end search starts at the game tag, and adding the tag's length keeps the closing
			// tag in the cut text.
			nextEnd = hand.HHString.IndexOf("</game>", nextStart, StringComparison.Ordinal) + "</game>".Length;
			sw.WriteLine(hand.HHString.Substring(nextStart, nextEnd - nextStart));
		}

		private static void WriteHandBegin(string fileName, Hand hand)
		{
			string xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

			int generalStart = hand.HHString.IndexOf("<general>", StringComparison.Ordinal), generalEnd;
			generalEnd = hand.HHString.IndexOf("</general>", StringComparison.Ordinal) + "</general>".Length;

			xmlString += "\n" + hand.HHString.Substring(generalStart, generalEnd - generalStart);

			File.WriteAllText(fileName, xmlString);
		}
	}
}
