/*
 * Reads and writes an SHPI picture archive, either from a file path or from the current position
 * of a reader, so an fsh can also sit inside a larger stream. Loading parses the header and
 * directory, sizes each image block from the gap to the next higher offset, and hands those bytes
 * to FshImage. The directory and image arrays are replaced only when every check passes, so bad
 * input leaves an archive with no images. Bitmaps are read and replaced by index through the
 * FshImage objects. Saving recomputes every directory offset from the current block sizes, so
 * images replaced at another size are laid out again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace FifaLibrary11
{
    /// <summary>
    /// The SHPI picture archive: "SHPI", int32 file size, int32 image count, a 4-byte directory id,
    /// then per image its 4-character name and the int32 offset of its block from the start of
    /// the fsh, then the image blocks (see FshImage).
    /// </summary>
    public class Fsh
    {
        private string m_FileName;
        private byte[] m_DirectoryId = new byte[4];
        private FshImageDir[] m_ImageDir = new FshImageDir[0];
        private FshImage[] m_FshImages = new FshImage[0];

        public FshImage[] FshImages
        {
            get { return m_FshImages; }
        }

        public FshImageDir[] ImageDir
        {
            get { return m_ImageDir; }
        }

        /// <summary>The size the fsh takes when saved; 0 for an empty or unreadable file.</summary>
        public long FileSize
        {
            get
            {
                if (m_FshImages.Length == 0)
                    return 0;
                // The 16 header bytes plus 8 per directory entry (name and offset), then every
                // block; e.g. 2 images of 100 and 60 bytes give 16 + 16 + 160 = 192.
                long size = 16 + 8 * m_FshImages.Length;
                foreach (FshImage image in m_FshImages)
                    size += image.BlockSize;
                return size;
            }
        }

        #region Load
        public Fsh(string fileName)
        {
            m_FileName = fileName;
            if (!File.Exists(fileName))
                return;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);
            try
            {
                Load(r);
            }
            finally
            {
                // Closing the reader also closes the file stream, even when Load throws.
                r.Close();
            }
        }

        public Fsh(BinaryReader r)
        {
            Load(r);
        }

        private void Load(BinaryReader r)
        {
            Stream s = r.BaseStream;
            // Directory offsets are relative to this position, which lets the archive start
            // partway through a larger stream.
            long start = s.Position;
            if (s.Length - start < 16 || Encoding.ASCII.GetString(r.ReadBytes(4)) != "SHPI")
                return;
            long size = r.ReadInt32();
            int nImages = r.ReadInt32();
            m_DirectoryId = r.ReadBytes(4);
            // A stored size that is zero, negative or past the end of the stream is replaced by
            // the bytes left after start.
            if (size <= 0 || start + size > s.Length)
                size = s.Length - start;
            // The directory must fit inside the size, which also keeps a huge count from
            // allocating large arrays.
            if (nImages < 0 || 16 + 8L * nImages > size)
                return;
            FshImageDir[] dir = new FshImageDir[nImages];
            for (int i = 0; i < nImages; i++)
                dir[i] = new FshImageDir(r);
            FshImage[] images = new FshImage[nImages];
            for (int i = 0; i < nImages; i++)
            {
                // An image block ends where the next block starts, the last one at the end of the file.
                long end = size;
                // E.g. offsets 24, 100 and 40 with size 200: the image at 24 ends at 40 and the
                // one at 100 ends at 200, whatever their order in the directory.
                for (int j = 0; j < nImages; j++)
                    if (dir[j].m_Offset > dir[i].m_Offset && dir[j].m_Offset < end)
                        end = dir[j].m_Offset;
                // An offset inside the header or a block under 16 bytes ends the load with the
                // empty arrays still in place.
                if (dir[i].m_Offset < 16 || end - dir[i].m_Offset < 16)
                    return;
                s.Position = start + dir[i].m_Offset;
                images[i] = new FshImage(r, (int)(end - dir[i].m_Offset));
            }
            // Leaves the reader just past the archive for whatever follows it.
            s.Position = start + size;
            m_ImageDir = dir;
            m_FshImages = images;
        }
        #endregion

        #region Bitmaps
        public Bitmap GetBitmap(int i)
        {
            if (i < 0 || i >= m_FshImages.Length)
                return null;
            return m_FshImages[i].Bitmap;
        }

        public Bitmap[] GetBitmaps()
        {
            Bitmap[] bitmaps = new Bitmap[m_FshImages.Length];
            for (int i = 0; i < m_FshImages.Length; i++)
                bitmaps[i] = m_FshImages[i].Bitmap;
            return bitmaps;
        }

        public void ReplaceBitmap(Bitmap bitmap, int i)
        {
            if (bitmap != null && i >= 0 && i < m_FshImages.Length)
                m_FshImages[i].ReplaceBitmap(bitmap);
        }

        /// <summary>Replaces the images in order; the fsh keeps its number of images.</summary>
        public void ReplaceBitmaps(Bitmap[] bitmaps)
        {
            if (bitmaps == null)
                return;
            for (int i = 0; i < bitmaps.Length && i < m_FshImages.Length; i++)
                ReplaceBitmap(bitmaps[i], i);
        }
        #endregion

        /// <summary>Stores the hash of the lower-case archived name in the directory id.</summary>
        public void Hash(string archivedName)
        {
            // 32-bit FNV-1a: offset basis, then xor and multiply by the prime per byte; the uint
            // multiplication wraps.
            uint hash = 2166136261;
            foreach (byte b in Encoding.ASCII.GetBytes(archivedName.ToLowerInvariant()))
                hash = (hash ^ b) * 16777619;
            m_DirectoryId = BitConverter.GetBytes(hash);
        }

        #region Save
        public void Save()
        {
            Save(m_FileName);
        }

        public void Save(string fileName)
        {
            m_FileName = fileName;
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            BinaryWriter w = new BinaryWriter(fs);
            Save(w);
            w.Close();
        }

        public void Save(BinaryWriter w)
        {
            int n = m_FshImages.Length;
            w.Write(Encoding.ASCII.GetBytes("SHPI"));
            // An empty archive records only its 16-byte header as its size, since FileSize returns
            // 0 then.
            w.Write((int)((n == 0) ? 16 : FileSize));
            w.Write(n);
            w.Write(m_DirectoryId);
            // The first block starts after the header and directory; each entry's offset is set
            // here from the running block sizes, so m_ImageDir needs one entry per image.
            int offset = 16 + 8 * n;
            for (int i = 0; i < n; i++)
            {
                m_ImageDir[i].m_Offset = offset;
                m_ImageDir[i].Save(w);
                offset += m_FshImages[i].BlockSize;
            }
            for (int i = 0; i < n; i++)
                m_FshImages[i].Save(w);
        }
        #endregion
    }
}
