/*
 * Moves player notes from XML .h2nnote files anywhere under the working directory's Notes folder
 * into the PlayerNotesSaveLoad store. Each source file is deleted once its notes are saved.
 * Nothing happens when the folder is missing.
 */
using Common;
using ZenreVex.DataModel;
using ZenreVex.Database;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib
{
  public class NotesConverter
  {
    [MethodImpl]
    public static void ConvertAllNotes()
    {
      string path = Environment.CurrentDirectory + "\\Notes";
      if (!Directory.Exists(path))
        return;
      string[] files = Directory.GetFiles(path, "*.h2nnote", SearchOption.AllDirectories);
      for (int i = 0; i < files.Length; i++)
      {
        string filename = files[i];
        // Files that fail to load yield null and are skipped, and stay where they are.
        PlayerNotes objectFromFile = new SaveLoadObjectXML().TryLoadObject<PlayerNotes>(filename);
        if (objectFromFile != null)
        {
          new PlayerNotesSaveLoad().SaveNotes(objectFromFile);
          // Deletion follows SaveNotes, so a save that throws leaves its source file in place.
          File.Delete(filename);
        }
      }
    }
  }
}
