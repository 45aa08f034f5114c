/*
 * Converts a ball model from the game's binary model file into a DirectX text .x file. LoadModel
 * scans the file for the model key word and checks that the header lists exactly one object. It
 * then builds m_Model3D from that object's descriptor. The constructor sets the texture name, and
 * SaveXFile writes the mesh after the xof header.
 */
using System.IO;
using System.Windows.Forms;

namespace FifaLibrary11
{
    public class Ball3D
    {
        /// <summary>
        /// Compared against each aligned 32-bit word while scanning the file.
        /// </summary>
        private const int MODEL_KEY_WORD = 1380013140;
        private const int MODEL_HEADER_SIZE = 64;
        private const int MODEL_OBJECT_HEADER_SIZE = 132;

        private Model3D m_Model3D;

        public Model3D Model3D
        {
            get { return m_Model3D; }
        }

        public Ball3D(string modelFileName, string textureFileName, string xFileName)
        {
            // The texture is set and the .x file is written only when a model was found; otherwise
            // m_Model3D stays null.
            if (LoadModel(modelFileName))
            {
                m_Model3D.TextureFileName = textureFileName;
                SaveXFile(xFileName);
            }
        }

        public bool LoadModel(string modelFileName)
        {
            if (!File.Exists(modelFileName))
            {
                return false;
            }

            FileStream fileStream = new FileStream(modelFileName, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fileStream);

            bool result = false;

            try
            {
                // Reads one aligned 32-bit word per step from the file start; if the key word
                // never appears, the loop ends and false is returned.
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
                        if (object3DCount != 1)
                        {
                            result = false;
                            break;
                        }

                        // The stored value is relative: a stored 500 puts the object descriptor at
                        // 500 + 64 + 132 = 696.
                        long offset = r.ReadInt32() + MODEL_HEADER_SIZE + MODEL_OBJECT_HEADER_SIZE;

                        m_Model3D = new Model3D(r, offset, false);
                        result = m_Model3D != null;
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

        public void SaveXFile(string xFileName)
        {
            // Without a loaded model, no file is created.
            if (m_Model3D == null)
            {
                return;
            }
            // Forces a culture that uses a dot as decimal separator so numbers in the text mesh
            // parse correctly; the application's own culture is put back once the file is written.
            System.Globalization.CultureInfo culture = Application.CurrentCulture;
            Application.CurrentCulture = new System.Globalization.CultureInfo("en-us");

            FileStream fileStream = new FileStream(xFileName, FileMode.Create, FileAccess.Write);
            StreamWriter w = new StreamWriter(fileStream);

            w.WriteLine("xof 0303txt 0032");

            // The single mesh is written with part index 0.
            m_Model3D.SaveXFile(w, 0);

            w.Close();

            fileStream.Close();
            Application.CurrentCulture = culture;
        }
    }
}
