/*
 * Reads and writes RefPack data. Decompress reads the header, then runs commands that each copy
 * 0..3 (or up to 112) literal bytes followed by an optional back reference into the output already
 * written. Compress finds matches greedily through hash chains over 3-byte sequences and holds
 * unmatched bytes until the next copy command or the end. Up to three pending literals ride inside
 * the copy command, and longer runs go out as literal-only commands.
 */
using System;
using System.IO;

namespace FifaLibrary11
{
    /// <summary>
    /// The RefPack compression of archived files: 0x10 0xFB, the uncompressed size as 3 big-endian
    /// bytes, then the commands (literal runs and back references).
    /// </summary>
    public static class RefPack
    {
        #region Decompression
        public static bool IsCompressed(byte[] data)
        {
            // The 0x3E mask ignores flag bits 0x80 and 0x01 (and 0x40), so the first byte may be
            // 0x10, 0x11, 0x90 or 0x91.
            return data != null && data.Length >= 5 && (data[0] & 0x3E) == 0x10 && data[1] == 0xFB;
        }

        public static int GetUncompressedSize(byte[] data)
        {
            int end;
            return ReadHeader(data, out end);
        }

        /// <summary>The uncompressed size from the header; end is where the commands start.</summary>
        private static int ReadHeader(byte[] data, out int end)
        {
            int pos = 2;
            // Bit 0x80 widens every size to 4 bytes; header 10 FB 00 01 00 gives size 256 and
            // commands at offset 5.
            int nSizeBytes = ((data[0] & 0x80) != 0) ? 4 : 3;
            // a set bit 0 means a compressed size comes first
            if ((data[0] & 0x01) != 0) pos += nSizeBytes;
            int size = 0;
            for (int i = 0; i < nSizeBytes; i++)
                size = (size << 8) | data[pos + i];
            end = pos + nSizeBytes;
            return size;
        }

        public static byte[] Decompress(byte[] src)
        {
            int s;
            int size = ReadHeader(src, out s);
            byte[] dst = new byte[size];
            int d = 0;
            while (s < src.Length)
            {
                int b0 = src[s++];
                int nLiterals, copyLength = 0, offset = 0;
                // A 2-byte command: 0..3 literals, a copy of 3..10 bytes, and an offset of 1..1024
                // whose bits 8..9 come from b0 bits 5..6.
                if (b0 < 0x80)
                {
                    int b1 = src[s++];
                    nLiterals = b0 & 0x03;
                    copyLength = ((b0 & 0x1C) >> 2) + 3;
                    offset = ((b0 & 0x60) << 3) + b1 + 1;
                }
                else if (b0 < 0xC0)
                {
                    int b1 = src[s++];
                    int b2 = src[s++];
                    nLiterals = b1 >> 6;
                    // A 3-byte command: a copy of 4..67 bytes at an offset of 1..16384, with the
                    // literal count in the top two bits of b1.
                    copyLength = (b0 & 0x3F) + 4;
                    offset = ((b1 & 0x3F) << 8) + b2 + 1;
                }
                else if (b0 < 0xE0)
                {
                    int b1 = src[s++];
                    int b2 = src[s++];
                    int b3 = src[s++];
                    nLiterals = b0 & 0x03;
                    // A 4-byte command: a copy of 5..1028 bytes at an offset of 1..131072, with
                    // bits 8..9 of the length in b0 bits 2..3 and bit 16 of the offset in b0 bit
                    // 4.
                    copyLength = ((b0 & 0x0C) << 6) + b3 + 5;
                    offset = ((b0 & 0x10) << 12) + (b1 << 8) + b2 + 1;
                }
                else if (b0 < 0xFC)
                {
                    // A literal-only run: 0xE0 gives 4 bytes and 0xFB gives (27 + 1) * 4 = 112.
                    nLiterals = ((b0 & 0x1F) + 1) << 2;
                }
                else
                {
                    // end of stream, with up to 3 last literals
                    nLiterals = b0 & 0x03;
                    // The end command copies its literals without advancing s, since the loop
                    // stops here anyway.
                    Buffer.BlockCopy(src, s, dst, d, nLiterals);
                    d += nLiterals;
                    break;
                }
                Buffer.BlockCopy(src, s, dst, d, nLiterals);
                s += nLiterals;
                d += nLiterals;
                // byte by byte: the source may overlap what is being written
                for (int i = 0; i < copyLength; i++, d++)
                    dst[d] = dst[d - offset];
            }
            return dst;
        }
        #endregion

        #region Compression
        /// <summary>
        /// With 15 hash bits there are 32768 chain heads, and at most 64 candidates are compared at
        /// each position.
        /// </summary>
        private const int c_HashBits = 15;
        private const int c_MaxChain = 64;
        /// <summary>
        /// These limits are the largest offset and length the 4-byte command can encode: 0x1FFFF +
        /// 1 and 1023 + 5.
        /// </summary>
        private const int c_MaxOffset = 131072;
        private const int c_MaxLength = 1028;

        public static byte[] Compress(byte[] src)
        {
            MemoryStream ms = new MemoryStream(src.Length / 2 + 16);
            int n = src.Length;
            ms.WriteByte(0x10);
            ms.WriteByte(0xFB);
            // The header always uses 3 size bytes, so only the low 24 bits of the length are
            // stored.
            ms.WriteByte((byte)(n >> 16));
            ms.WriteByte((byte)(n >> 8));
            ms.WriteByte((byte)n);

            // hash chains over 3-byte sequences
            int[] head = new int[1 << c_HashBits];
            for (int i = 0; i < head.Length; i++) head[i] = -1;
            // prev[p] links position p to the previous earlier position with the same hash, and -1
            // ends a chain.
            int[] prev = new int[n];

            int literalStart = 0;
            int pos = 0;
            while (pos < n)
            {
                int bestLength = 0, bestOffset = 0;
                if (pos + 3 <= n)
                {
                    int h = Hash(src, pos);
                    int candidate = head[h];
                    // Chains run newest first, so once an offset passes the limit every later
                    // candidate is farther away.
                    for (int chain = 0; candidate >= 0 && chain < c_MaxChain; chain++, candidate = prev[candidate])
                    {
                        int offset = pos - candidate;
                        if (offset > c_MaxOffset) break;
                        int maxLength = Math.Min(c_MaxLength, n - pos);
                        int length = 0;
                        while (length < maxLength && src[candidate + length] == src[pos + length]) length++;
                        // A hash collision gives a match length of 0 and is skipped; MinLength
                        // rejects matches too short to be worth their command's size at that
                        // distance.
                        if (length > bestLength && length >= MinLength(offset))
                        {
                            bestLength = length;
                            bestOffset = offset;
                            if (length == maxLength) break;
                        }
                    }
                }
                // An unmatched byte just joins the pending literals, which are written later.
                if (bestLength == 0)
                {
                    Insert(src, pos, head, prev);
                    pos++;
                    continue;
                }
                // This leaves 0..3 pending literals, which fit in the 2 literal bits of the copy
                // command.
                WriteLiterals(ms, src, ref literalStart, pos, false);
                WriteCopy(ms, src, literalStart, pos - literalStart, bestOffset, bestLength);
                // Every position inside the match is added to the chains, so later data can refer
                // back into it.
                for (int i = 0; i < bestLength; i++) Insert(src, pos + i, head, prev);
                pos += bestLength;
                literalStart = pos;
            }
            WriteLiterals(ms, src, ref literalStart, n, true);
            return ms.ToArray();
        }

        private static int Hash(byte[] src, int pos)
        {
            // Mixes the three bytes into 15 bits; different sequences can share a hash, and the
            // compare loop sorts that out.
            return ((src[pos] << 10) ^ (src[pos + 1] << 5) ^ src[pos + 2]) & ((1 << c_HashBits) - 1);
        }

        private static void Insert(byte[] src, int pos, int[] head, int[] prev)
        {
            // Positions within the last two bytes have no full 3-byte sequence and stay out of the
            // chains.
            if (pos + 3 > src.Length) return;
            int h = Hash(src, pos);
            prev[pos] = head[h];
            head[h] = pos;
        }

        private static int MinLength(int offset)
        {
            // These are the shortest lengths each command form can encode: 3 for the 2-byte form,
            // 4 for the 3-byte form and 5 for the 4-byte form.
            if (offset <= 1024) return 3;
            if (offset <= 16384) return 4;
            return 5;
        }

        /// <summary>
        /// Writes the pending literals in runs of 4..112; leaves the last 0..3 for the next command,
        /// or writes them with the end command when last is set.
        /// </summary>
        private static void WriteLiterals(MemoryStream ms, byte[] src, ref int start, int end, bool last)
        {
            while (end - start >= 4)
            {
                // Rounds down to a multiple of 4, since a literal command only encodes counts of
                // 4..112 in steps of 4.
                int count = Math.Min(112, (end - start) & ~3);
                ms.WriteByte((byte)(0xE0 + (count >> 2) - 1));
                ms.Write(src, start, count);
                start += count;
            }
            if (last)
            {
                // The end command carries the final 0..3 bytes in its low two bits, from 0xFC to
                // 0xFF.
                ms.WriteByte((byte)(0xFC + (end - start)));
                ms.Write(src, start, end - start);
                start = end;
            }
        }

        private static void WriteCopy(MemoryStream ms, byte[] src, int literalStart, int nLiterals, int offset, int length)
        {
            int o = offset - 1;
            if (length <= 10 && offset <= 1024)
            {
                // For offset 700 and length 5: o = 699, (o >> 3) & 0x60 = 0x40, and 2 << 2 = 0x08,
                // so b0 = 0x48 | nLiterals and b1 = 0xBB, which decodes as 0x200 + 0xBB + 1 = 700.
                ms.WriteByte((byte)(((o >> 3) & 0x60) | ((length - 3) << 2) | nLiterals));
                ms.WriteByte((byte)o);
            }
            else if (length <= 67 && offset <= 16384)
            {
                ms.WriteByte((byte)(0x80 | (length - 4)));
                ms.WriteByte((byte)((nLiterals << 6) | (o >> 8)));
                ms.WriteByte((byte)o);
            }
            else
            {
                int l = length - 5;
                // Bit 16 of o goes to b0 bit 4 and bits 8..9 of the length go to b0 bits 2..3,
                // matching the 4-byte decode.
                ms.WriteByte((byte)(0xC0 | ((o >> 12) & 0x10) | ((l >> 6) & 0x0C) | nLiterals));
                ms.WriteByte((byte)(o >> 8));
                ms.WriteByte((byte)o);
                ms.WriteByte((byte)l);
            }
            // The literals come after the command bytes, where Decompress reads them before it
            // performs the copy.
            ms.Write(src, literalStart, nLiterals);
        }
        #endregion
    }
}
