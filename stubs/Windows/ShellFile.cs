// Stand-in for the Windows API Code Pack's ShellFile: reads the Keywords (property 5) of a
// file's summary information ("\u0005SummaryInformation", an OLE property set) through OpenMcdf.
using System.Collections.Generic;
using System.IO;
using System.Text;
using OpenMcdf;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile
    {
        public ShellProperties Properties { get; private set; }

        public static ShellFile FromFilePath(string path)
        {
            var keywords = new ShellProperty<string[]> { Value = ReadKeywords(path) };
            return new ShellFile { Properties = new ShellProperties { System = new ShellSystemProperties { Keywords = keywords } } };
        }

        private static string[] ReadKeywords(string path)
        {
            using (RootStorage root = RootStorage.OpenRead(path))
            using (var reader = new BinaryReader(root.OpenStream("\u0005SummaryInformation")))
            {
                // The stream's header (28 bytes) and the first set's FMTID come before its offset.
                reader.BaseStream.Position = 44;
                int set = reader.ReadInt32();
                reader.BaseStream.Position = set + 4;
                int count = reader.ReadInt32();
                var offsets = new Dictionary<int, int>();
                for (int i = 0; i < count; i++)
                    offsets[reader.ReadInt32()] = reader.ReadInt32();

                // Property 1 is the code page of the strings; each value follows a 4-byte type.
                Encoding encoding = Encoding.Default;
                if (offsets.TryGetValue(1, out int codePage))
                {
                    reader.BaseStream.Position = set + codePage + 4;
                    encoding = Encoding.GetEncoding(reader.ReadUInt16());
                }
                if (!offsets.TryGetValue(5, out int keywords))
                    return new string[0];
                reader.BaseStream.Position = set + keywords + 4;
                string text = encoding.GetString(reader.ReadBytes(reader.ReadInt32())).TrimEnd('\0');
                return text.Split(';');
            }
        }
    }

    public class ShellProperties
    {
        public ShellSystemProperties System { get; internal set; }
    }

    public class ShellSystemProperties
    {
        public ShellProperty<string[]> Keywords { get; internal set; }
    }

    public class ShellProperty<T>
    {
        public T Value { get; internal set; }
    }
}
