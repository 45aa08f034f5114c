using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace FifaLibrary11
{
    // A head made of a face Model3D and an optional hair Model3D
    public class Head3D_FIFA08
    {
        /// <summary>
        /// Loaded meshes are kept raised by 100 on Y while in memory; SaveSpecificModel lowers them
        /// by 100 before writing and raises them again afterwards.
        /// </summary>
        public Model3D m_Face3D;
        public Model3D m_Hair3D;

        /// <summary>
        /// Set only when the constructor's load succeeds, so SaveSpecificModel returns false for a
        /// head that was never loaded from a file.
        /// </summary>
        string m_OriginalFileName;

        long m_OffsetFaceDescriptor;
        /// <summary>
        /// Absolute stream positions. A hair offset of 0 means the file has no hair model.
        /// </summary>
        long m_OffsetHairDescriptor;


        // Constructor
        public Head3D_FIFA08(string modelFileName)
        {
            // A missing file or a rejected header does not throw; it leaves the models unset and
            // the file name empty.
            if (LoadSpecificModel(modelFileName))
                m_OriginalFileName = modelFileName;
        }

        // Load a specific head model
        public bool LoadSpecificModel(string modelFileName)
        {
            if (!File.Exists(modelFileName))
                return false;

            bool bOk = true;

            // Open a binary file reader to read in the file
            FileStream aFileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Read);
            BinaryReader aBinaryReader = new BinaryReader(aFileStream);

            try
            {
                // Reads one aligned 4-byte word per pass looking for the tag. A file without the tag
                // still returns true and leaves the models as they were.
                for (int i = 0; i < (aBinaryReader.BaseStream.Length / 4); i++)
                {
                    // After the tag there must be a zero word and then a face descriptor count of
                    // exactly 1; anything else stops the scan with false.
                    if (aBinaryReader.ReadInt32() == 1380013140)
                    {
                        // Read descriptor count
                        if (aBinaryReader.ReadInt32() != 0)
                        {
                            bOk = false;
                            break;
                        }

                        // Make sure this is only one descriptor
                        int nFaceDescriptors = aBinaryReader.ReadInt32();
                        if (nFaceDescriptors != 1)
                        {
                            bOk = false;
                            break;
                        }

                        // Get descriptor conocation section (Why that +64+196?)
                        m_OffsetFaceDescriptor = aBinaryReader.ReadInt32() + 64 + 196;

                        // Get second descriptor type
                        int nHairDescriptors = aBinaryReader.ReadInt32();
                        m_OffsetHairDescriptor = 0;
                        // Hair left from an earlier load goes, so a head without hair saves none.
                        m_Hair3D = null;
                        // The hair offset is read only when the count is exactly 1; any other count
                        // leaves 0, meaning no hair.
                        if (nHairDescriptors == 1)
                            // Get descriptor conocation section (why that +64+156?)
                            m_OffsetHairDescriptor = aBinaryReader.ReadInt32() + 64 + 156;

                        // Go to Face Descriptor
                        aBinaryReader.BaseStream.Position = m_OffsetFaceDescriptor;

                        // Why that ?? Need something smarter here !
                        if (aBinaryReader.ReadInt32() == 0)
                            m_OffsetFaceDescriptor -= 40;

                        // Create the model
                        m_Face3D = new Model3D(aBinaryReader, m_OffsetFaceDescriptor, true);

                        // Jettison to 100
                        m_Face3D.OffsetVertex(0, 100, 0);

                        // Is there a hair model?
                        if (m_OffsetHairDescriptor == 0)
                            break;

                        // Create the model
                        m_Hair3D = new Model3D(aBinaryReader, m_OffsetHairDescriptor, true);

                        // Jettison to 100
                        m_Hair3D.OffsetVertex(0, 100, 0);

                        // Only the first occurrence of the tag is processed.
                        break;
                    }
                }
            }
            finally
            {
                aBinaryReader.Close();
                aFileStream.Close();
            }

            return bOk;
        }

        // Load a generic face
        public bool LoadGenericFaceModel(string modelFileName)
        {
            if (!File.Exists(modelFileName))
                return false;

            bool bOk = true;

            // Open a binary file reader to read in the file
            FileStream aFileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Read);
            BinaryReader aBinaryReader = new BinaryReader(aFileStream);

            try
            {
                for (int i = 0; i < (aBinaryReader.BaseStream.Length / 4); i++)
                {
                    if (aBinaryReader.ReadInt32() == 1380013140)
                    {
                        // Read descriptor count
                        if (aBinaryReader.ReadInt32() != 0)
                        {
                            bOk = false;
                            break;
                        }

                        // Make sure this is only one descriptor
                        int nFaceDescriptors = aBinaryReader.ReadInt32();
                        if (nFaceDescriptors != 1)
                        {
                            bOk = false;
                            break;
                        }

                        // Get descriptor conocation section (Why that +64+196?)
                        int offset = aBinaryReader.ReadInt32() + 64 + 196;

                        // This one file name gets the same 40-byte shift that LoadSpecificModel
                        // detects from a zero word.
                        if (Path.GetFileName(modelFileName)  == "m228__-8.o")
                            offset -= 40;

                        // Create the model
                        m_Face3D = new Model3D(aBinaryReader, offset, true);

                        // Jettison to 100
                        m_Face3D.OffsetVertex(0, 100, 0);

                        break;
                    }
                }
            }
            finally
            {
                aBinaryReader.Close();
                aFileStream.Close();
            }

            return bOk;
        }

        // Load a generic hair
        public bool LoadGenericHairModel(string modelFileName)
        {
            if (!File.Exists(modelFileName))
                return false;

            bool bOk = true;

            // Open a binary file reader to read in the file
            FileStream aFileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Read);
            BinaryReader aBinaryReader = new BinaryReader(aFileStream);

            try
            {
                for (int i = 0; i < (aBinaryReader.BaseStream.Length / 4); i++)
                {
                    if (aBinaryReader.ReadInt32() == 1380013140)
                    {
                        // Read descriptor count
                        if (aBinaryReader.ReadInt32() != 0)
                        {
                            bOk = false;
                            break;
                        }

                        // Make sure this is only one descriptor
                        int nHairDescriptors = aBinaryReader.ReadInt32();
                        if (nHairDescriptors != 1)
                        {
                            bOk = false;
                            break;
                        }

                        // Get descriptor conocation section (Why that +64+156?)
                        int offset = aBinaryReader.ReadInt32() + 64 + 156;

                        // Create the model
                        m_Hair3D = new Model3D(aBinaryReader, offset, true);

                        // Jettison to 100
                        m_Hair3D.OffsetVertex(0, 100, 0);

                        break;
                    }
                }
            }
            finally
            {
                aBinaryReader.Close();
                aFileStream.Close();
            }

            return bOk;
        }

        // Save the object directly modifying the FIFA file
        public bool SaveSpecificModel(string modelFileName)
        {
            if (!File.Exists(m_OriginalFileName))
                return false;

            // Writing into a copy of the original keeps every byte that the models do not rewrite.
            if (modelFileName != m_OriginalFileName)
                File.Copy(m_OriginalFileName, modelFileName, true);

            // Open a binary file reader to read in the file
            FileStream aFileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Write);
            BinaryWriter aBinaryWriter = new BinaryWriter(aFileStream);

            try
            {
                // Jettison to 100
                if (m_Face3D != null)
                {
                    // Remove the in-memory offset so the file gets the original coordinates, then
                    // restore it so editing can continue, also when the write fails.
                    m_Face3D.OffsetVertex(0, -100, 0);
                    try
                    {
                        // Save directly into the model file
                        m_Face3D.Save(aBinaryWriter);
                    }
                    finally
                    {
                        m_Face3D.OffsetVertex(0, 100, 0);
                    }
                }

                // Jettison to 100
                if (m_Hair3D != null)
                {
                    m_Hair3D.OffsetVertex(0, -100, 0);
                    try
                    {
                        // Save directly into the model file
                        m_Hair3D.Save(aBinaryWriter);
                    }
                    finally
                    {
                        m_Hair3D.OffsetVertex(0, 100, 0);
                    }
                }
            }
            finally
            {
                aBinaryWriter.Close();
                aFileStream.Close();
            }

            return true;
        }

        // Save the file as an .x file
        public void SaveXFile(string xFileName)
        {
            // Force file to be with . instead of , for decimal, then put the user's culture back
            CultureInfo culture = Application.CurrentCulture;
            Application.CurrentCulture = new CultureInfo("en-us");

            // Create replaces any existing file with the same name.
            FileStream aFileStream = new FileStream(xFileName, FileMode.Create, FileAccess.Write);
            StreamWriter aStreamWriter= new StreamWriter(aFileStream);

            // Write DirectX Headers
            aStreamWriter.WriteLine("xof 0303txt 0032");

            // Save Model 
            if (m_Face3D != null)
                m_Face3D.SaveXFile(aStreamWriter, 0);

            if (m_Hair3D != null)
                m_Hair3D.SaveXFile(aStreamWriter, 1);

            aStreamWriter.Close();
            aFileStream.Close();
            Application.CurrentCulture = culture;
        }
    }
}
