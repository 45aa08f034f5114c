// Stands in for the game's archives: data\fifa.fat with its zdata_00.big and zdata_01.big, and the
// gui packages data\gui\assetsA.big, assetsB.big, assetsH0..4.big, assetCmn.big and gui.big, each
// holding nested bigs under the paths the library's picture getters build.
//
// How other areas put files in them: during Program.Make, BEFORE Archives.Write runs, call
//   Archives.AddZdataFile(archivedName, bytes, compress)            (a file in a zdata archive)
//   Archives.AddGuiFile(nestedBigPath, innerName, bytes)            (a file in a nested gui big;
//       the package is chosen as the library does: assetCmn, assets+kits -> assetsB,
//       assets+heads -> assetsH0, other assets -> assetsA, the rest -> gui)
//   Archives.AddGuiFile(package, nestedBigPath, innerName, bytes)   (the same, package named, e.g. "assetsH3")
// Archives.Write runs LAST in Program.Make: it adds this file's own placeholder files
// (AddPlaceholders; no area registers their names), writes everything and forgets the registrations
// for the next install.
// MakeBig and RefPackCompress are this program's own BIGF writer and RefPack encoder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameInstall
{
    public static class Archives
    {
        public static readonly string[] GuiPackages =
            { "assetsA", "assetsB", "assetsH0", "assetsH1", "assetsH2", "assetsH3", "assetsH4", "assetCmn", "gui" };

        // the ball id the pictures (Pictures.BallId) and ball models are written for
        public const int BallId = 1;
        // zdata files of this file's own: compressed_00 in zdata_00, plain_01 in zdata_01
        public const string CompressedInFolder = "data/sceneassets/standin/compressed_00.bin", PlainInFolder = "data/sceneassets/standin/plain_01.txt";
        public const string ZdataText = "stand-in zdata file, stored compressed. ";

        // archived name -> (zdata number, stored bytes)
        private static SortedDictionary<string, KeyValuePair<int, byte[]>> s_Zdata = new SortedDictionary<string, KeyValuePair<int, byte[]>>();
        // package -> nested big path -> inner name -> bytes
        private static Dictionary<string, SortedDictionary<string, SortedDictionary<string, byte[]>>> s_Gui =
            new Dictionary<string, SortedDictionary<string, SortedDictionary<string, byte[]>>>();

        #region Registration
        public static void AddZdataFile(string archivedName, byte[] data, bool compress)
        {
            AddZdataFile(archivedName, data, compress, 1);
        }

        public static void AddZdataFile(string archivedName, byte[] data, bool compress, int zdataNumber)
        {
            s_Zdata[archivedName.Replace('\\', '/').ToLowerInvariant()] =
                new KeyValuePair<int, byte[]>(zdataNumber, compress ? RefPackCompress(data) : data);
        }

        public static void AddGuiFile(string nestedBigPath, string innerName, byte[] data)
        {
            AddGuiFile(PackageOf(nestedBigPath), nestedBigPath, innerName, data);
        }

        public static void AddGuiFile(string package, string nestedBigPath, string innerName, byte[] data)
        {
            if (!s_Gui.ContainsKey(package))
                s_Gui[package] = new SortedDictionary<string, SortedDictionary<string, byte[]>>(StringComparer.OrdinalIgnoreCase);
            if (!s_Gui[package].ContainsKey(nestedBigPath))
                s_Gui[package][nestedBigPath] = new SortedDictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            s_Gui[package][nestedBigPath][innerName] = data;
        }

        /// <summary>The package the library looks in for a nested big.</summary>
        public static string PackageOf(string nestedBigPath)
        {
            if (nestedBigPath.Contains("assetCmn")) return "assetCmn";
            if (!nestedBigPath.Contains("assets")) return "gui";
            if (nestedBigPath.Contains("kits")) return "assetsB";
            if (nestedBigPath.Contains("heads")) return "assetsH0";
            return "assetsA";
        }
        #endregion

        #region Write
        public static void Write(string root)
        {
            AddPlaceholders();

            // zdata archives and the fat index
            string data = Path.Combine(root, "data");
            Directory.CreateDirectory(data);
            var fat = new MemoryStream();
            var w = new BinaryWriter(fat);
            w.Write(Encoding.ASCII.GetBytes("FAT\0"));
            w.Write(s_Zdata.Count);
            var zdatas = new SortedDictionary<int, List<KeyValuePair<string, byte[]>>>();
            foreach (var entry in s_Zdata)
            {
                w.Write(Encoding.ASCII.GetBytes(entry.Key));
                w.Write((byte)0);
                w.Write(entry.Value.Key);
                if (!zdatas.ContainsKey(entry.Value.Key)) zdatas[entry.Value.Key] = new List<KeyValuePair<string, byte[]>>();
                zdatas[entry.Value.Key].Add(new KeyValuePair<string, byte[]>(entry.Key, entry.Value.Value));
            }
            File.WriteAllBytes(Path.Combine(data, "fifa.fat"), fat.ToArray());
            foreach (var zdata in zdatas)
                File.WriteAllBytes(Path.Combine(data, "zdata_" + zdata.Key.ToString("D2") + ".big"), MakeBig(zdata.Value));

            // gui packages of nested bigs
            string gui = Path.Combine(data, "gui");
            Directory.CreateDirectory(gui);
            foreach (string package in GuiPackages)
            {
                var nested = new List<KeyValuePair<string, byte[]>>();
                if (s_Gui.ContainsKey(package))
                {
                    foreach (var big in s_Gui[package])
                    {
                        var inner = new List<KeyValuePair<string, byte[]>>();
                        foreach (var file in big.Value) inner.Add(file);
                        nested.Add(new KeyValuePair<string, byte[]>(big.Key, MakeBig(inner)));
                    }
                }
                File.WriteAllBytes(Path.Combine(gui, package + ".big"), MakeBig(nested));
            }

            s_Zdata.Clear();
            s_Gui.Clear();
        }

        /// <summary>
        /// A few zdata files (two of them compressed) and the nested heads bigs p0..p4, holding
        /// placeholder bytes.
        /// </summary>
        private static void AddPlaceholders()
        {
            byte[] repeated = Encoding.ASCII.GetBytes(string.Concat(System.Linq.Enumerable.Repeat(ZdataText, 40)));
            byte[] plain = Encoding.ASCII.GetBytes("stand-in zdata file, stored as it is.\n");
            AddZdataFile(CompressedInFolder, repeated, true, 0);
            AddZdataFile("standin_plain_00.txt", plain, false, 0);
            AddZdataFile("standin_compressed_01.bin", repeated, true, 1);
            AddZdataFile(PlainInFolder, plain, false, 1);

            for (int i = 0; i < 5; i++)
                AddGuiFile("assetsH" + i, "data/gui/assets/heads/p" + i + ".big", "p" + i + ".fsh", Placeholder("p" + i));
        }

        private static byte[] Placeholder(string name)
        {
            return Encoding.ASCII.GetBytes("placeholder picture " + name);
        }
        #endregion

        #region Own BIGF writer and RefPack encoder
        /// <summary>"BIGF", int32 size, big-endian count and header size, big-endian offset/size and name per entry, the data.</summary>
        public static byte[] MakeBig(IList<KeyValuePair<string, byte[]>> files)
        {
            int headerSize = 16;
            foreach (var file in files) headerSize += 8 + Encoding.ASCII.GetByteCount(file.Key) + 1;
            int size = headerSize;
            foreach (var file in files) size += file.Value.Length;
            var ms = new MemoryStream();
            ms.Write(Encoding.ASCII.GetBytes("BIGF"), 0, 4);
            ms.Write(BitConverter.GetBytes(size), 0, 4);
            WriteBE(ms, files.Count);
            WriteBE(ms, headerSize);
            int offset = headerSize;
            foreach (var file in files)
            {
                WriteBE(ms, offset);
                WriteBE(ms, file.Value.Length);
                byte[] name = Encoding.ASCII.GetBytes(file.Key);
                ms.Write(name, 0, name.Length);
                ms.WriteByte(0);
                offset += file.Value.Length;
            }
            foreach (var file in files) ms.Write(file.Value, 0, file.Value.Length);
            return ms.ToArray();
        }

        private static void WriteBE(Stream s, int v)
        {
            s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v);
        }

        /// <summary>
        /// A small RefPack encoder: header 0x10 0xFB + 3-byte big-endian size, back references of 3..10
        /// bytes within 1024 bytes (2-byte commands), literal runs of 4..112, the end command.
        /// </summary>
        public static byte[] RefPackCompress(byte[] src)
        {
            var ms = new MemoryStream();
            ms.WriteByte(0x10); ms.WriteByte(0xFB);
            ms.WriteByte((byte)(src.Length >> 16)); ms.WriteByte((byte)(src.Length >> 8)); ms.WriteByte((byte)src.Length);
            int pos = 0, lit = 0;
            while (pos < src.Length)
            {
                int bestLen = 0, bestOff = 0;
                for (int cand = Math.Max(0, pos - 1024); cand < pos; cand++)
                {
                    int len = 0;
                    while (len < 10 && pos + len < src.Length && src[cand + len] == src[pos + len]) len++;
                    if (len >= 3 && len >= bestLen) { bestLen = len; bestOff = pos - cand; }
                }
                if (bestLen == 0) { pos++; continue; }
                WriteLiterals(ms, src, ref lit, pos);
                int o = bestOff - 1, nLit = pos - lit;
                ms.WriteByte((byte)(((o >> 3) & 0x60) | ((bestLen - 3) << 2) | nLit));
                ms.WriteByte((byte)o);
                ms.Write(src, lit, nLit);
                pos += bestLen;
                lit = pos;
            }
            WriteLiterals(ms, src, ref lit, src.Length);
            ms.WriteByte((byte)(0xFC + src.Length - lit));
            ms.Write(src, lit, src.Length - lit);
            return ms.ToArray();
        }

        private static void WriteLiterals(MemoryStream ms, byte[] src, ref int lit, int end)
        {
            while (end - lit >= 4)
            {
                int n = Math.Min(112, (end - lit) & ~3);
                ms.WriteByte((byte)(0xE0 + n / 4 - 1));
                ms.Write(src, lit, n);
                lit += n;
            }
        }
        #endregion
    }
}
