/*
 * Loads a player head from the game's binary model files as up to six Model3D parts: eyes, three
 * face parts and up to two hair parts. The head can be edited, written back, or exported as
 * DirectX text .x meshes. Each loader scans for the model key word, reads one descriptor offset
 * per part, builds the parts and raises every vertex by 100 on y. SaveSpecificModel lowers them
 * again around each Save, so the file keeps the game's coordinates. A specific model holds face
 * and hair in one file; generic ones use two. Merge and morph methods combine matching parts of
 * other heads and report results as bit masks.
 */
using System.IO;
using System.Windows.Forms;

namespace FifaLibrary11
{
    public class Head3D
    {
        private const int MODEL_KEY_WORD = 1380013140;
        private const int MODEL_HEADER_SIZE = 64;
        /// <summary>
        /// Descriptor header sizes differ: eyes and face parts add 156 and hair parts add 148, on
        /// top of the 64-byte model header.
        /// </summary>
        private const int SPECIFIC_MODEL_OBJECT_HEADER_SIZE = 156;
        private const int MODEL_OBJECT_HEADER_SIZE = 148;
        /// <summary>
        /// Passed to Model3D for face and hair parts, but not for the eyes.
        /// </summary>
        private const int PART_FACE_EXTRA_COLOR_FACTOR = 2;

        /// <summary>
        /// Bit flags for the MergeFace and MorphingFace masks; the hair flags reuse 1 and 2 in the
        /// separate MergeHair mask.
        /// </summary>
        private const int PART_EYE_0 = 1;
        private const int PART_FACE_1 = 2;
        private const int PART_FACE_2 = 4;
        private const int PART_FACE_3 = 8;
        private const int PART_HAIR_4 = 1;
        private const int PART_HAIR_5 = 2;

        /// <summary>
        /// Public parts; each hair part stays null when no file lists that object.
        /// </summary>
        public Model3D m_Eyes3DPart0;
        public Model3D m_Face3DPart1;
        public Model3D m_Face3DPart2;
        public Model3D m_Face3DPart3;
        public Model3D m_Hair3DPart4;
        public Model3D m_Hair3DPart5;

        /// <summary>
        /// Template file that SaveSpecificModel copies before writing the parts into it.
        /// </summary>
        private string m_OriginalFileName;

        /// <summary>
        /// Absolute descriptor positions; a hair offset of 0 means the part is absent.
        /// </summary>
        private long m_OffsetEyes0Descriptor;
        private long m_OffsetFace1Descriptor;
        private long m_OffsetFace2Descriptor;
        private long m_OffsetFace3Descriptor;
        private long m_OffsetHair4Descriptor;
        private long m_OffsetHair5Descriptor;

        /// <summary>
        /// Texture indices: 0 is the eyes, 1 is shared by all three face parts, and 2 and 3 are the
        /// hair parts. The last two are read only when that hair part exists.
        /// </summary>
        public Head3D(string modelFileName, string[] textureFileNames, string xFileName)
        {
            // On a failed load, no texture is assigned and no .x file is written.
            if (LoadSpecificModel(modelFileName))
            {
                m_OriginalFileName = modelFileName;

                m_Eyes3DPart0.TextureFileName = textureFileNames[0];
                m_Face3DPart1.TextureFileName = textureFileNames[1];
                m_Face3DPart2.TextureFileName = textureFileNames[1];
                m_Face3DPart3.TextureFileName = textureFileNames[1];
                if (m_Hair3DPart4 != null)
                {
                    m_Hair3DPart4.TextureFileName = textureFileNames[2];
                }
                if (m_Hair3DPart5 != null)
                {
                    m_Hair3DPart5.TextureFileName = textureFileNames[3];
                }

                SaveXFile(xFileName);
            }
        }

        /// <summary>
        /// Face and hair come from separate files, and m_OriginalFileName ends up as the hair file
        /// when both load. The .x file is written even if either load fails, holding whatever parts
        /// exist.
        /// </summary>
        public Head3D(string faceModelFileName, string hairModelFileName, string[] textureFileNames, string xFileName)
        {
            if (LoadGenericFaceModel(faceModelFileName))
            {
                m_OriginalFileName = faceModelFileName;

                if (m_Eyes3DPart0 != null)
                {
                    m_Eyes3DPart0.TextureFileName = textureFileNames[0];
                }
                if (m_Face3DPart1 != null)
                {
                    m_Face3DPart1.TextureFileName = textureFileNames[1];
                }
                if (m_Face3DPart2 != null)
                {
                    m_Face3DPart2.TextureFileName = textureFileNames[1];
                }
                if (m_Face3DPart3 != null)
                {
                    m_Face3DPart3.TextureFileName = textureFileNames[1];
                }
            }
            if (LoadGenericHairModel(hairModelFileName))
            {
                m_OriginalFileName = hairModelFileName;

                if (m_Hair3DPart4 != null)
                {
                    m_Hair3DPart4.TextureFileName = textureFileNames[2];
                }
                if (m_Hair3DPart5 != null)
                {
                    m_Hair3DPart5.TextureFileName = textureFileNames[3];
                }
            }

            SaveXFile(xFileName);
        }

        public Head3D Clone()
        {
            // MemberwiseClone shares the part references, so each part is replaced by its own
            // Clone to keep edits on the copy apart from this head.
            Head3D head3D = (Head3D)MemberwiseClone();
            head3D.m_Eyes3DPart0 = m_Eyes3DPart0.Clone();
            head3D.m_Face3DPart1 = m_Face3DPart1.Clone();
            head3D.m_Face3DPart2 = m_Face3DPart2.Clone();
            head3D.m_Face3DPart3 = m_Face3DPart3.Clone();
            if (m_Hair3DPart4 != null)
            {
                head3D.m_Hair3DPart4 = m_Hair3DPart4.Clone();
            }
            if (m_Hair3DPart5 != null)
            {
                head3D.m_Hair3DPart5 = m_Hair3DPart5.Clone();
            }

            return head3D;
        }

        public bool LoadSpecificModel(string modelFileName)
        {
            if (!File.Exists(modelFileName))
            {
                return false;
            }

            bool result = false;

            FileStream fileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fileStream);

            try
            {
                // Scans aligned 32-bit words from the file start; if the key word never appears,
                // result stays false.
                for (int i = 0; i < r.BaseStream.Length / 4; i++)
                {
                    if (r.ReadInt32() == MODEL_KEY_WORD)
                    {
                        if (r.ReadInt32() != 0x00000000)
                        {
                            result = false;
                            break;
                        }

                        int object3DCount = r.ReadInt32();
                        // Fewer than four objects means the eyes or a face part is missing.
                        // Offsets follow in part order, so the object count decides how many hair
                        // offsets are read.
                        if (object3DCount < 4)
                        {
                            result = false;
                            break;
                        }

                        // A stored 1000 puts the eyes descriptor at 1000 + 64 + 156 = 1220; a hair
                        // value of 1000 lands at 1000 + 64 + 148 = 1212.
                        m_OffsetEyes0Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;
                        m_OffsetFace1Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;
                        m_OffsetFace2Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;
                        m_OffsetFace3Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;

                        if (object3DCount >= 5)
                        {
                            m_OffsetHair4Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + MODEL_OBJECT_HEADER_SIZE;
                        }
                        else
                        {
                            // Zero marks the part as absent; a computed offset is at least 212
                            // when the stored value is non-negative.
                            m_OffsetHair4Descriptor = 0;
                        }

                        if (object3DCount >= 6)
                        {
                            m_OffsetHair5Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + MODEL_OBJECT_HEADER_SIZE;
                        }
                        else
                        {
                            m_OffsetHair5Descriptor = 0;
                        }                    

                        // Each part is read from its descriptor and then raised by 100 on y;
                        // SaveSpecificModel undoes the raise while writing.
                        m_Eyes3DPart0 = new Model3D(r, m_OffsetEyes0Descriptor, true);
                        m_Eyes3DPart0.OffsetVertex(0, 100, 0);

                        m_Face3DPart1 = new Model3D(r, m_OffsetFace1Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                        m_Face3DPart1.OffsetVertex(0, 100, 0);

                        m_Face3DPart2 = new Model3D(r, m_OffsetFace2Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                        m_Face3DPart2.OffsetVertex(0, 100, 0);

                        m_Face3DPart3 = new Model3D(r, m_OffsetFace3Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                        m_Face3DPart3.OffsetVertex(0, 100, 0);

                        // Hair parts are built only for non-zero offsets, so a four- or
                        // five-object file leaves the missing ones null.
                        if (m_OffsetHair4Descriptor != 0)
                        {
                            m_Hair3DPart4 = new Model3D(r, m_OffsetHair4Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                            m_Hair3DPart4.OffsetVertex(0, 100, 0);
                        }

                        if (m_OffsetHair5Descriptor != 0)
                        {
                            m_Hair3DPart5 = new Model3D(r, m_OffsetHair5Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                            m_Hair3DPart5.OffsetVertex(0, 100, 0);
                        }
                        result = true;
                        break;
                    }
                }
            }
            finally
            {
                r.Close();
                fileStream.Close();
            }

            return result;
        }

        public bool LoadGenericFaceModel(string modelFileName)
        {
            if (!File.Exists(modelFileName))
            {
                return false;
            }

            // Starts true and turns false only when the word after the key word is non-zero or
            // fewer than four objects are listed.
            bool result = true;

            FileStream fileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fileStream);

            try
            {
                for (int i = 0; i < r.BaseStream.Length / 4; i++)
                {
                    if (r.ReadInt32() == MODEL_KEY_WORD)
                    {
                        if (r.ReadInt32() != 0x00000000)
                        {
                            result = false;
                            break;
                        }

                        int object3DCount = r.ReadInt32();
                        if (object3DCount < 4)
                        {
                            result = false;
                            break;
                        }

                        // Same offsets and parts as the first four in LoadSpecificModel; the hair
                        // fields are left untouched, so a separate hair load is kept.
                        m_OffsetEyes0Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;
                        m_OffsetFace1Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;
                        m_OffsetFace2Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;
                        m_OffsetFace3Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + SPECIFIC_MODEL_OBJECT_HEADER_SIZE;                    

                        m_Eyes3DPart0 = new Model3D(r, m_OffsetEyes0Descriptor, true);
                        m_Eyes3DPart0.OffsetVertex(0, 100, 0);

                        m_Face3DPart1 = new Model3D(r, m_OffsetFace1Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                        m_Face3DPart1.OffsetVertex(0, 100, 0);

                        m_Face3DPart2 = new Model3D(r, m_OffsetFace2Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                        m_Face3DPart2.OffsetVertex(0, 100, 0);

                        m_Face3DPart3 = new Model3D(r, m_OffsetFace3Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                        m_Face3DPart3.OffsetVertex(0, 100, 0);

                        break;
                    }
                }
            }
            finally
            {
                r.Close();
                fileStream.Close();
            }

            return result;
        }

        public bool LoadGenericHairModel(string modelFileName)
        {
            if (!File.Exists(modelFileName))
            {
                return false;
            }

            bool result = true;

            FileStream fileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fileStream);

            // Cleared first, so a hair file with one object leaves part 5 null instead of keeping
            // earlier hair.
            m_Hair3DPart4 = null;
            m_Hair3DPart5 = null;

            try
            {
                for (int i = 0; i < r.BaseStream.Length / 4; i++)
                {
                    if (r.ReadInt32() == MODEL_KEY_WORD)
                    {
                        if (r.ReadInt32() != 0x00000000)
                        {
                            result = false;
                            break;
                        }

                        int object3DCount = r.ReadInt32();
                        // Hair files need only one object, and their offsets use the 148-byte
                        // object header.
                        if (object3DCount < 1)
                        {
                            result = false;
                            break;
                        }

                        m_OffsetHair4Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + MODEL_OBJECT_HEADER_SIZE;
                        if (object3DCount >= 2)
                        {
                            m_OffsetHair5Descriptor = r.ReadInt32() + MODEL_HEADER_SIZE + MODEL_OBJECT_HEADER_SIZE;
                        }

                        m_Hair3DPart4 = new Model3D(r, m_OffsetHair4Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                        m_Hair3DPart4.OffsetVertex(0, 100, 0);

                        // A second hair part is built only when the header lists two or more
                        // objects.
                        if (object3DCount >= 2)
                        {                        
                            m_Hair3DPart5 = new Model3D(r, m_OffsetHair5Descriptor, true, PART_FACE_EXTRA_COLOR_FACTOR);
                            m_Hair3DPart5.OffsetVertex(0, 100, 0);
                        }
                        break;
                    }
                }
            }
            finally
            {
                r.Close();
                fileStream.Close();
            }

            return result;
        }

        public bool SaveSpecificModel(string modelFileName)
        {            
            // Returns false when no model was loaded from a file, since File.Exists returns false
            // for a null path.
            if (!File.Exists(m_OriginalFileName))
            {
                return false;
            }

            // The original is copied over the target unless they are the same path. FileMode.Open
            // does not truncate, so bytes the parts do not write keep the copied content.
            if (modelFileName != m_OriginalFileName)
            {
                File.Copy(m_OriginalFileName, modelFileName, true);
            }

            FileStream fileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Write);
            BinaryWriter w = new BinaryWriter(fileStream);

            if (m_Eyes3DPart0 != null)
            {
                // Lowered by 100 for writing and raised back afterwards, so the in-memory mesh
                // keeps its editing position.
                m_Eyes3DPart0.OffsetVertex(0, -100, 0);
                m_Eyes3DPart0.Save(w);
                m_Eyes3DPart0.OffsetVertex(0, 100, 0);
            }
            if (m_Face3DPart1 != null)
            {
                m_Face3DPart1.OffsetVertex(0, -100, 0);
                m_Face3DPart1.Save(w);
                m_Face3DPart1.OffsetVertex(0, 100, 0);
            }
            if (m_Face3DPart2 != null)
            {
                m_Face3DPart2.OffsetVertex(0, -100, 0);
                m_Face3DPart2.Save(w);
                m_Face3DPart2.OffsetVertex(0, 100, 0);
            }
            if (m_Face3DPart3 != null)
            {
                m_Face3DPart3.OffsetVertex(0, -100, 0);
                m_Face3DPart3.Save(w);
                m_Face3DPart3.OffsetVertex(0, 100, 0);
            }

            if (m_Hair3DPart4 != null)
            {
                m_Hair3DPart4.OffsetVertex(0, -100, 0);
                m_Hair3DPart4.Save(w);
                m_Hair3DPart4.OffsetVertex(0, 100, 0);
            }
            if (m_Hair3DPart5 != null)
            {
                m_Hair3DPart5.OffsetVertex(0, -100, 0);
                m_Hair3DPart5.Save(w);
                m_Hair3DPart5.OffsetVertex(0, 100, 0);
            }

            w.Close();
            fileStream.Close();

            // Returns true whenever the original file existed.
            return true;
        }

        public void SaveXFile(string xFileName)
        {
            // Same culture swap as in Ball3D.SaveXFile, restored at the end.
            System.Globalization.CultureInfo culture = Application.CurrentCulture;
            Application.CurrentCulture = new System.Globalization.CultureInfo("en-us");

            FileStream fileStream = new FileStream(xFileName, FileMode.Create, FileAccess.Write);
            StreamWriter w = new StreamWriter(fileStream);

            w.WriteLine("xof 0303txt 0032");

            // Each part is written with its own index: 0 for the eyes, 1 to 3 for the face, 4 and
            // 5 for hair. Missing parts are skipped and leave a gap in the numbering.
            if (m_Eyes3DPart0 != null)
            {
                m_Eyes3DPart0.SaveXFile(w, 0);
            }
            if (m_Face3DPart1 != null)
            {
                m_Face3DPart1.SaveXFile(w, 1);
            }
            if (m_Face3DPart2 != null)
            {
                m_Face3DPart2.SaveXFile(w, 2);
            }
            if (m_Face3DPart3 != null)
            {
                m_Face3DPart3.SaveXFile(w, 3);
            }

            if (m_Hair3DPart4 != null)
            {
                m_Hair3DPart4.SaveXFile(w, 4);
            }
            if (m_Hair3DPart5 != null)
            {
                m_Hair3DPart5.SaveXFile(w, 5);
            }

            w.Close();
            fileStream.Close();
            w.Dispose();
            fileStream.Dispose();
            Application.CurrentCulture = culture;
        }

        /// <summary>
        /// Same content as SaveXFile(string), written into a memory stream that is returned to the
        /// caller.
        /// </summary>
        public MemoryStream SaveXFile()
        {
            System.Globalization.CultureInfo culture = Application.CurrentCulture;
            Application.CurrentCulture = new System.Globalization.CultureInfo("en-us");

            MemoryStream memoryStream = new MemoryStream();
            StreamWriter w = new StreamWriter(memoryStream);

            w.WriteLine("xof 0303txt 0032");

            if (m_Eyes3DPart0 != null)
            {
                m_Eyes3DPart0.SaveXFile(w, 0);
            }
            if (m_Face3DPart1 != null)
            {
                m_Face3DPart1.SaveXFile(w, 1);
            }
            if (m_Face3DPart2 != null)
            {
                m_Face3DPart2.SaveXFile(w, 2);
            }
            if (m_Face3DPart3 != null)
            {
                m_Face3DPart3.SaveXFile(w, 3);
            }

            if (m_Hair3DPart4 != null)
            {
                m_Hair3DPart4.SaveXFile(w, 4);
            }
            if (m_Hair3DPart5 != null)
            {
                m_Hair3DPart5.SaveXFile(w, 5);
            }

            w.Close();            
            w.Dispose();
            Application.CurrentCulture = culture;

            return memoryStream;
        }

        public int MergeFace(Head3D head3D)
        {
            // A part merges only when both heads have it. Each success sets that part's bit, so
            // merged eyes and face part 2 give 1 | 4 = 5.
            int mergeResult = 0;

            if ((m_Eyes3DPart0 != null) && (head3D.m_Eyes3DPart0 != null))
            {
                if (m_Eyes3DPart0.Merge(head3D.m_Eyes3DPart0))
                {
                    mergeResult |= PART_EYE_0;
                }
            }
            if ((m_Face3DPart1 != null) && (head3D.m_Face3DPart1 != null))
            {
                if (m_Face3DPart1.Merge(head3D.m_Face3DPart1))
                {
                    mergeResult |= PART_FACE_1;
                }
            }
            if ((m_Face3DPart2 != null) && (head3D.m_Face3DPart2 != null))
            {
                if (m_Face3DPart2.Merge(head3D.m_Face3DPart2))
                {
                    mergeResult |= PART_FACE_2;
                }
            }
            if ((m_Face3DPart3 != null) && (head3D.m_Face3DPart3 != null))
            {
                if (m_Face3DPart3.Merge(head3D.m_Face3DPart3))
                {
                    mergeResult |= PART_FACE_3;
                }
            }

            return mergeResult;
        }
        
        /// <summary>
        /// Each face part present in all three heads is morphed between the two given heads, with
        /// percent passed unchanged to Model3D.Morphing. The result is stored in this head, and the
        /// bits follow MergeFace.
        /// </summary>
        public int MorphingFace(Head3D head3D_1, Head3D head3D_2, float percent)
        {
            int morphingResult = 0;

            if ((m_Eyes3DPart0 != null) && (head3D_1.m_Eyes3DPart0 != null) && (head3D_2.m_Eyes3DPart0 != null))
            {
                if (m_Eyes3DPart0.Morphing(head3D_1.m_Eyes3DPart0, head3D_2.m_Eyes3DPart0, percent))
                {
                    morphingResult |= PART_EYE_0;
                }
            }
            if ((m_Face3DPart1 != null) && (head3D_1.m_Face3DPart1 != null) && (head3D_2.m_Face3DPart1 != null))
            {
                if (m_Face3DPart1.Morphing(head3D_1.m_Face3DPart1, head3D_2.m_Face3DPart1, percent))
                {
                    morphingResult |= PART_FACE_1;
                }
            }
            if ((m_Face3DPart2 != null) && (head3D_1.m_Face3DPart2 != null) && (head3D_2.m_Face3DPart2 != null))
            {
                if (m_Face3DPart2.Morphing(head3D_1.m_Face3DPart2, head3D_2.m_Face3DPart2, percent))
                {
                    morphingResult |= PART_FACE_2;
                }
            }
            if ((m_Face3DPart3 != null) && (head3D_1.m_Face3DPart3 != null) && (head3D_2.m_Face3DPart3 != null))
            {
                if (m_Face3DPart3.Morphing(head3D_1.m_Face3DPart3, head3D_2.m_Face3DPart3, percent))
                {
                    morphingResult |= PART_FACE_3;
                }
            }

            return morphingResult;
        }
        
        public bool CanMorphing(Head3D head3D_1, Head3D head3D_2)
        {
            // Looks only at the two arguments' parts, not this head's; one incompatible part, the
            // eyes included, rejects the morph.
            if(!Model3D.CanMorphing(head3D_1.m_Eyes3DPart0, head3D_2.m_Eyes3DPart0))
                return false;

            if(!Model3D.CanMorphing(head3D_1.m_Face3DPart1, head3D_2.m_Face3DPart1))
                return false;

            if (!Model3D.CanMorphing(head3D_1.m_Face3DPart2, head3D_2.m_Face3DPart2))
                return false;

            if (!Model3D.CanMorphing(head3D_1.m_Face3DPart3, head3D_2.m_Face3DPart3))
                return false;

            return true;
        }

        public int MergeHair(Head3D head3D)
        {
            // Hair mask: 1 for part 4 and 2 for part 5, so both merged give 3; each is tried only
            // when this head has that part.
            int mergeResult = 0;

            if (m_Hair3DPart4 != null)
            {
                if (m_Hair3DPart4.Merge(head3D.m_Hair3DPart4))
                {
                    mergeResult |= PART_HAIR_4;
                }
            }
            if (m_Hair3DPart5 != null)
            {
                if (m_Hair3DPart5.Merge(head3D.m_Hair3DPart5))
                {
                    mergeResult |= PART_HAIR_5;
                }
            }
            return mergeResult;
        }

        public bool CanMergeHair(Head3D head3D)
        {
            // Per slot: if this head has the part, CanMerge decides; if it lacks the part, the
            // other head must lack it too.
            if (m_Hair3DPart4 != null)
            {
                if (!m_Hair3DPart4.CanMerge(head3D.m_Hair3DPart4))
                {
                    return false;
                }
            }
            else if (head3D.m_Hair3DPart4 != null)
            {
                return false;
            }

            if (m_Hair3DPart5 != null)
            {
                if (!m_Hair3DPart5.CanMerge(head3D.m_Hair3DPart5))
                {
                    return false;
                }
            }
            else if (head3D.m_Hair3DPart5 != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same slot rule as CanMergeHair, applied to face parts 1 to 3; the eyes are not part of
        /// the check.
        /// </summary>
        public bool CanMergeFace(Head3D head3D)
        {
            if (m_Face3DPart1 != null)
            {
                if (!m_Face3DPart1.CanMerge(head3D.m_Face3DPart1))
                {
                    return false;
                }
            }
            else if (head3D.m_Face3DPart1 != null)
            {
                return false;
            }

            if (m_Face3DPart2 != null)
            {
                if (!m_Face3DPart2.CanMerge(head3D.m_Face3DPart2))
                {
                    return false;
                }
            }
            else if (head3D.m_Face3DPart2 != null)
            {
                return false;
            }

            if (m_Face3DPart3 != null)
            {
                if (!m_Face3DPart3.CanMerge(head3D.m_Face3DPart3))
                {
                    return false;
                }
            }
            else if (head3D.m_Face3DPart3 != null)
            {
                return false;
            }

            return true;
        }

        public void FitToModel(Model3D targetModel)
        {
            // Fits the three face parts to targetModel; all three must be loaded.
            m_Face3DPart1.FitToModel(targetModel);
            m_Face3DPart2.FitToModel(targetModel);
            m_Face3DPart3.FitToModel(targetModel);
        }        
    }
}
