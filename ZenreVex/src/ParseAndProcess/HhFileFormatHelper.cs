/*
 * Tells whether a file path ends in .txt or .xml, the extensions also shown in
 * SupportedFormatsString; the test is case-sensitive.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.ParseAndProcess
{
    public class HhFileFormatHelper
    {
        public static readonly string SupportedFormatsString = "*.txt, *.xml";


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasSupportedHhFileFormat(string filePath)
        {
            return filePath.EndsWith(".txt") || filePath.EndsWith(".xml");
        }
    }
}
