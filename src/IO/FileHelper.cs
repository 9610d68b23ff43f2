using System.IO;
#if CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
#endif

namespace Ixriren.Framework.IO
{
    public static class FileHelper
    {
        static void MoveTo(BinaryReader reader, uint p)
        {
            reader.BaseStream.Position = p;
        }

        static void Advance(BinaryReader reader, int p)
        {
            reader.BaseStream.Seek(p, SeekOrigin.Current);
        }

        public static bool IsAssembly(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            using (var reader = new BinaryReader(stream))
            {
                // PE Header starts @ 0x3C (60). Its a 4 byte header.
                if (reader.BaseStream.Length < 128)
                    return false;

                if (reader.ReadUInt16() != 0x5A4D)
                    return false;

                Advance(reader, 58);
                MoveTo(reader, reader.ReadUInt32());

                if (reader.ReadUInt32() != 0x00004550)
                    return false;
                Advance(reader, 20);
                var isPE64 = reader.ReadUInt16() == 0x20B;
                Advance(reader, 68);
                Advance(reader, isPE64 ? 90 : 74);
                Advance(reader, 64);
                var address = reader.ReadUInt32();
                var size = reader.ReadUInt32();

                var isNet = !(address == 0 && size == 0);
                return isNet;
            }
        }
    }
}
