/*
 * Tests that turn game model files into DirectX text meshes and back: balls, heads of the current
 * and older layout, and the merge, morph and fit edits between heads. Each test starts a fresh
 * install and exports model files into a new folder through TestSupport. It loads them into Ball,
 * Ball3D, Head3D or Head3D_FIFA08, then reads the written .x text back with ParseX to compare
 * vertex counts, face counts, textures and positions. Saved model files are also compared byte by
 * byte with the exported file, so an unedited save must give the same bytes and an edit may touch
 * only its own vertex block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FifaLibrary11;
using GameInstall;
using Xunit;

namespace FifaLibrary11.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Texture names handed to every Head3D; the checks below show each head mesh takes one of
        /// them, with the three face meshes sharing face.png.
        /// </summary>
        private static readonly string[] Textures = { "eyes.png", "face.png", "hair4.png", "hair5.png" };

        /// <summary>
        /// One mesh as read back from .x text: its counts, its positions flattened as x, y, z per
        /// vertex, and its texture file name.
        /// </summary>
        private class XMesh
        {
            public int NVertex, NFaces;
            public float[] Pos;
            public string Texture;
        }

        /// <summary>Reads back the meshes of a DirectX text file: counts, positions, texture.</summary>
        private static List<XMesh> ParseX(string text)
        {
            // Lines are trimmed so indentation and a trailing carriage return do not matter; the
            // first line must be the DirectX text header.
            string[] lines = text.Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal("xof 0303txt 0032", lines[0]);
            List<XMesh> meshes = new List<XMesh>();
            // The index i also moves forward inside the loop while a mesh is read, so the scan
            // resumes after that mesh's texture line, and lines of any other template are skipped
            // one by one.
            for (int i = 1; i < lines.Length; i++)
            {
                if (!lines[i].StartsWith("Mesh Mesh_"))
                    continue;
                XMesh m = new XMesh();
                // The count is written as "N;" on the line after the mesh header, and one vertex
                // line follows per vertex as x;y;z; parsed with the invariant culture so a dot is
                // always the decimal point.
                m.NVertex = int.Parse(lines[++i].TrimEnd(';'));
                m.Pos = new float[m.NVertex * 3];
                for (int v = 0; v < m.NVertex; v++)
                {
                    string[] parts = lines[++i].Split(';');
                    for (int k = 0; k < 3; k++)
                        m.Pos[v * 3 + k] = float.Parse(parts[k], CultureInfo.InvariantCulture);
                }
                m.NFaces = int.Parse(lines[++i].TrimEnd(';'));
                // Faces are only checked to be triangles, each line starting with "3;"; their
                // indices are not kept.
                for (int f = 0; f < m.NFaces; f++)
                    Assert.StartsWith("3;", lines[++i]);
                while (lines[i] != "TextureFilename {") i++;
                m.Texture = lines[++i].Trim('"', ';');
                meshes.Add(m);
            }
            return meshes;
        }

        /// <summary>
        /// Parses what a head writes to its in-memory X output, so a test can inspect a head after
        /// edits without writing a file.
        /// </summary>
        private static List<XMesh> ParseX(Head3D head)
        {
            return ParseX(Encoding.UTF8.GetString(head.SaveXFile().ToArray()));
        }

        /// <summary>
        /// Requires equal lengths, then compares coordinate by coordinate within 0.0001.
        /// </summary>
        private static void Near(float[] expected, float[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.InRange(actual[i], expected[i] - 0.0001f, expected[i] + 0.0001f);
        }

        /// <summary>Min and max of each axis.</summary>
        private static float[] Extent(float[] pos)
        {
            // The result is min x, min y, min z, max x, max y, max z; for k = 1 the filter keeps
            // indices 1, 4, 7 and so on, i.e. every y.
            float[] e = new float[6];
            for (int k = 0; k < 3; k++)
            {
                IEnumerable<float> axis = pos.Where((v, i) => i % 3 == k);
                e[k] = axis.Min();
                e[k + 3] = axis.Max();
            }
            return e;
        }

        [Fact]
        public void BallModelsBecomeXFilesAndAMissingModelGivesFalse()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            Ball ball = new Ball(Archives.BallId);

            string near = Path.Combine(dir, "near.x");
            // The near model yields one mesh of 48 vertices and 70 triangles with the texture name
            // shown; the far model yields a smaller single mesh of 12 and 12.
            Assert.True(ball.CreateNear3D(near, null));
            XMesh mesh = Assert.Single(ParseX(File.ReadAllText(near)));
            Assert.Equal(48, mesh.NVertex);
            Assert.Equal(70, mesh.NFaces);
            Assert.Equal("t99__1.png", mesh.Texture);

            string far = Path.Combine(dir, "far.x");
            Assert.True(ball.CreateFar3D(far, null));
            mesh = Assert.Single(ParseX(File.ReadAllText(far)));
            Assert.Equal(12, mesh.NVertex);
            Assert.Equal(12, mesh.NFaces);

            string none = Path.Combine(dir, "none.x");
            // The next id has no model in the install: both creators return false and leave no
            // output file behind.
            Assert.False(new Ball(Archives.BallId + 1).CreateNear3D(none, null));
            Assert.False(new Ball(Archives.BallId + 1).CreateFar3D(none, null));
            Assert.False(File.Exists(none));
            // a model file with two objects is not a ball
            Assert.Null(new Ball3D(TestSupport.Export(Models.GenericHair, dir), "t.png", none).Model3D);
            Assert.False(File.Exists(none));
            // nor is a file without the key word
            string plain = Path.Combine(dir, "plain.o");
            // 64 zero bytes can be read but hold no key word, so Model3D stays null and no .x file
            // is written.
            File.WriteAllBytes(plain, new byte[64]);
            Assert.Null(new Ball3D(plain, "t.png", none).Model3D);
            Assert.False(File.Exists(none));
        }

        [Fact]
        public void SpecificHeadSavesItsEditedMeshesAndKeepsEveryOtherByte()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            string model = TestSupport.Export(Models.SpecificHead, dir);
            string x = Path.Combine(dir, "head.x");
            // Constructing a Head3D with an output path writes the .x file at once; the test reads
            // it before calling anything else.
            Head3D head = new Head3D(model, Textures, x);

            List<XMesh> meshes = ParseX(File.ReadAllText(x));
            // Six meshes in a fixed order: eyes, three face parts, then the two hair parts, as the
            // field names and the texture list bear out.
            Assert.Equal(new[] { 8, 30, 20, 15, 24, 12 }, meshes.Select(m => m.NVertex));
            Assert.Equal(new[] { "eyes.png", "face.png", "face.png", "face.png", "hair4.png", "hair5.png" }, meshes.Select(m => m.Texture));

            string same = Path.Combine(dir, "same.o");
            // Saving with no edits must reproduce the exported file exactly.
            Assert.True(head.SaveSpecificModel(same));
            Assert.Equal(File.ReadAllBytes(model), File.ReadAllBytes(same));

            // the clone is edited and saved; the head it came from stays as it was
            Head3D clone = head.Clone();
            // OffsetVertex(1, 0, 0) moves every vertex of part 2, which has 20 vertices, by +1 on
            // x, as the expected positions below show.
            clone.m_Face3DPart2.OffsetVertex(1, 0, 0);
            string edited = Path.Combine(dir, "edited.o");
            Assert.True(clone.SaveSpecificModel(edited));
            // The head the clone came from must still write the same X text as at load, so the
            // edit on the clone may not reach it.
            Assert.Equal(File.ReadAllText(x), Encoding.UTF8.GetString(head.SaveXFile().ToArray()));

            List<XMesh> reloaded = ParseX(new Head3D(edited, Textures, Path.Combine(dir, "edited.x")));
            for (int p = 0; p < 6; p++)
                Near(meshes[p].Pos.Select((v, i) => p == 2 && i % 3 == 0 ? v + 1 : v).ToArray(), reloaded[p].Pos);

            // only bytes of part 2's vertex block changed: descriptor at offset + 64 + 156
            byte[] before = File.ReadAllBytes(model), after = File.ReadAllBytes(edited);
            // The int at byte 20 of the file gives a base offset; part 2's descriptor lies 64 +
            // 156 bytes past it, and the int 4 bytes into that descriptor is where its vertex data
            // starts.
            int descriptor = BitConverter.ToInt32(before, 4 * 5) + 64 + 156;
            int vertexStart = BitConverter.ToInt32(before, descriptor + 4);
            // Part 2 has 20 vertices of 12 + 12 + 8 + 8 = 40 bytes each, so the block spans 800
            // bytes; the length must not change and every changed byte must fall inside that
            // block.
            int vertexEnd = vertexStart + 20 * (12 + 12 + 8 + 8);
            Assert.Equal(before.Length, after.Length);
            int[] changed = Enumerable.Range(0, before.Length).Where(i => before[i] != after[i]).ToArray();
            Assert.NotEmpty(changed);
            Assert.All(changed, i => Assert.InRange(i, vertexStart, vertexEnd - 1));

            // Saving a head built from a missing file returns false.
            Assert.False(new Head3D_FIFA08(Path.Combine(dir, "missing.o")).SaveSpecificModel(edited));

            // a file without the key word is no head: no mesh file
            string plain = Path.Combine(dir, "plain.o"), plainX = Path.Combine(dir, "plain.x");
            File.WriteAllBytes(plain, new byte[64]);
            // The constructor does not throw on such a file; it simply writes no .x file.
            new Head3D(plain, Textures, plainX);
            Assert.False(File.Exists(plainX));
        }

        [Fact]
        public void GenericFaceAndHairMergeIntoASpecificHeadAndMorph()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            string model = TestSupport.Export(Models.SpecificHead, dir);
            string face = TestSupport.Export(Models.GenericFace, dir), hair = TestSupport.Export(Models.GenericHair, dir);
            string gx = Path.Combine(dir, "generic.x");
            // Built from separate generic face and hair files, the head still yields the same six
            // meshes with the same vertex counts as a specific head.
            Head3D generic = new Head3D(face, hair, Textures, gx);
            List<XMesh> g = ParseX(File.ReadAllText(gx));
            Assert.Equal(new[] { 8, 30, 20, 15, 24, 12 }, g.Select(m => m.NVertex));

            Head3D specific = new Head3D(model, Textures, Path.Combine(dir, "s.x"));
            List<XMesh> s = ParseX(specific);
            Head3D merged = specific.Clone();
            Assert.True(merged.CanMergeFace(generic));
            // MergeFace returns a bit mask, here all four bits 1|2|4|8 = 15; MergeHair returns 1|2
            // = 3 for its two parts.
            Assert.Equal(1 | 2 | 4 | 8, merged.MergeFace(generic));
            Assert.True(merged.CanMergeHair(generic));
            Assert.Equal(1 | 2, merged.MergeHair(generic));
            List<XMesh> m2 = ParseX(merged);
            // After both merges every part carries the generic positions but keeps the specific
            // head's textures.
            for (int p = 0; p < 6; p++)
            {
                Near(g[p].Pos, m2[p].Pos);
                Assert.Equal(s[p].Texture, m2[p].Texture);
            }

            // morphing: 0 percent gives the first head, 100 the second, 50 half way; hair stays
            Head3D morphed = specific.Clone();
            Assert.True(morphed.CanMorphing(specific, generic));
            // Each call returns 15 and works from the two heads passed in, so the three calls do
            // not compound: 0 gives the specific positions and 100 the generic ones.
            Assert.Equal(15, morphed.MorphingFace(specific, generic, 0));
            Assert.All(Enumerable.Range(0, 4), p => Near(s[p].Pos, ParseX(morphed)[p].Pos));
            Assert.Equal(15, morphed.MorphingFace(specific, generic, 100));
            Assert.All(Enumerable.Range(0, 4), p => Near(g[p].Pos, ParseX(morphed)[p].Pos));
            Assert.Equal(15, morphed.MorphingFace(specific, generic, 50));
            List<XMesh> half = ParseX(morphed);
            // At 50 each coordinate of part 1 is the mean of the two heads, e.g. 1.0 and 3.0 give
            // 2.0, while part 4 keeps the specific head's positions.
            Near(s[1].Pos.Select((v, i) => (v + g[1].Pos[i]) / 2).ToArray(), half[1].Pos);
            Near(s[4].Pos, half[4].Pos);

            // fitting: each face part takes the target's extent, eyes and hair stay
            Head3D fitted = specific.Clone();
            // The target is the generic head's part 4; afterwards each of parts 1 to 3 has exactly
            // that part's min and max on every axis.
            fitted.FitToModel(generic.m_Hair3DPart4);
            List<XMesh> f = ParseX(fitted);
            for (int p = 1; p <= 3; p++)
                Near(Extent(g[4].Pos), Extent(f[p].Pos));
            Near(s[0].Pos, f[0].Pos);
            Near(s[5].Pos, f[5].Pos);
        }

        [Fact]
        public void MergeAndMorphingRefuseMeshesOfAnotherShape()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            string model = TestSupport.Export(Models.SpecificHead, dir);
            string face = TestSupport.Export(Models.GenericFace, dir);
            string missing = Path.Combine(dir, "missing.o");
            Head3D head = new Head3D(model, Textures, Path.Combine(dir, "h.x"));
            List<XMesh> before = ParseX(head);

            // Eyes (8 vertices) and face part 1 (30 vertices) differ in shape, so merging and
            // morphing refuse and return false; a null partner is refused as well.
            Assert.False(head.m_Eyes3DPart0.CanMerge(head.m_Face3DPart1));
            Assert.False(head.m_Eyes3DPart0.Merge(head.m_Face3DPart1));
            Assert.False(head.m_Eyes3DPart0.CanMerge(null));
            Assert.False(Model3D.CanMorphing(head.m_Eyes3DPart0, head.m_Face3DPart1));
            Assert.False(head.m_Face3DPart1.Morphing(head.m_Eyes3DPart0, head.m_Eyes3DPart0, 50));

            // a head without hair cannot merge hair with one that has it, either way round
            Head3D bald = new Head3D(face, missing, Textures, Path.Combine(dir, "bald.x"));
            // With the hair file missing only four meshes, eyes and face, are written.
            Assert.Equal(4, ParseX(File.ReadAllText(Path.Combine(dir, "bald.x"))).Count);
            Assert.False(head.CanMergeHair(bald));
            Assert.False(bald.CanMergeHair(head));
            Assert.True(bald.CanMergeFace(head));

            // A head from two missing files: CanMorphing is false, and the morph and merge calls
            // return 0 and leave the head's positions as they were, which the loop below checks.
            Head3D empty = new Head3D(missing, missing, Textures, Path.Combine(dir, "empty.x"));
            Assert.False(head.CanMorphing(head, empty));
            Assert.Equal(0, head.MorphingFace(head, empty, 50));
            Assert.Equal(0, head.MergeFace(empty));
            List<XMesh> after = ParseX(head);
            for (int p = 0; p < 6; p++)
                Near(before[p].Pos, after[p].Pos);
        }

        [Fact]
        public void OlderLayoutHeadLoadsSavesAndExports()
        {
            TestSupport.NewInstallWithFat();
            string dir = TestSupport.NewFolder();
            string model = TestSupport.Export(Models.OldHead, dir);
            // The older layout loads from one file and writes its .x only when SaveXFile is called
            // with a path.
            Head3D_FIFA08 head = new Head3D_FIFA08(model);
            string x = Path.Combine(dir, "h08.x");
            head.SaveXFile(x);
            List<XMesh> meshes = ParseX(File.ReadAllText(x));
            // Two meshes: 30 vertices with 40 triangles, and 15 vertices with 16 triangles.
            Assert.Equal(new[] { 30, 15 }, meshes.Select(m => m.NVertex));
            Assert.Equal(new[] { 40, 16 }, meshes.Select(m => m.NFaces));

            string same = Path.Combine(dir, "same.o");
            Assert.True(head.SaveSpecificModel(same));
            Assert.Equal(File.ReadAllBytes(model), File.ReadAllBytes(same));

            // Moves every hair vertex by +2 on z; after saving and reloading only mesh 1's z
            // values (index % 3 == 2) differ.
            head.m_Hair3D.OffsetVertex(0, 0, 2);
            string edited = Path.Combine(dir, "edited.o");
            Assert.True(head.SaveSpecificModel(edited));
            Head3D_FIFA08 reloaded = new Head3D_FIFA08(edited);
            reloaded.SaveXFile(x);
            List<XMesh> after = ParseX(File.ReadAllText(x));
            Near(meshes[0].Pos, after[0].Pos);
            Near(meshes[1].Pos.Select((v, i) => i % 3 == 2 ? v + 2 : v).ToArray(), after[1].Pos);

            // generic loads: the face of an older head, a hair file on its own
            Head3D_FIFA08 generic = new Head3D_FIFA08(Path.Combine(dir, "missing.o"));
            Assert.True(generic.LoadGenericFaceModel(model));
            Assert.True(generic.LoadGenericHairModel(TestSupport.Export(Models.OldHair, dir)));
            generic.SaveXFile(x);
            Assert.Equal(new[] { 30, 15 }, ParseX(File.ReadAllText(x)).Select(m => m.NVertex));
        }

        [Fact]
        public void ModelDialogAsksFirstAndGivesTheChosenModel()
        {
            TestSupport.NewInstallWithFat();
            string path = "/tmp";
            string result = "x";
            // Answering No returns null, leaves path as it was, and only the Confirm dialog
            // appears.
            List<string> captions = TestSupport.CloseDialogs(() => result = FifaEnvironment.BrowseAndCheckModel(ref path), DialogResult.No);
            Assert.Null(result);
            Assert.Equal("/tmp", path);
            Assert.Equal(new[] { "Confirm" }, captions);

            // Yes, then a model exported from zdata: its name comes back and becomes the path
            string dir = TestSupport.NewFolder();
            string model = TestSupport.Export(Models.SpecificHead, dir);
            path = dir;
            // Answering Yes and giving the exported file returns its name and writes it back
            // through the ref path; two dialogs appear in all.
            captions = TestSupport.CloseDialogs(() => result = FifaEnvironment.BrowseAndCheckModel(ref path), DialogResult.Yes, model);
            Assert.Equal(model, result);
            Assert.Equal(model, path);
            Assert.Equal("Confirm", captions[0]);
            Assert.Equal(2, captions.Count);
            // The returned name loads as a full six-mesh head.
            Assert.Equal(6, ParseX(new Head3D(result, Textures, Path.Combine(dir, "h.x"))).Count);
        }
    }
}
