// Stands in for the game's 3D model files (.o) in zdata: the near and far models of ball 1
// (m222__1.o, m316__1.o, one object each), a specific head (head_specific_1.o: eyes, three face
// parts, two hair parts), a generic face (head_face_1.o) and a generic hair (head_hair_1.o), and
// an older-layout head with a face and a hair (head08_1.o) and an older-layout hair alone
// (head08_hair_1.o). Written by this program's own code.
//
// A model file: a 64-byte header holding the key word, a 0 word, then the object counts and
// offsets the loaders scan for (each offset relative to the end of the 64-byte header); each
// object is a header of the size its loader skips, then the descriptor (vertex count, absolute
// vertex offset, index count, absolute index offset), the vertices and the uint16 triangle list.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameInstall
{
    public static class Models
    {
        public const int KeyWord = 1380013140;
        public const string NearBall = "m222__1.o", FarBall = "m316__1.o";
        public const string SpecificHead = "head_specific_1.o", GenericFace = "head_face_1.o",
            GenericHair = "head_hair_1.o", OldHead = "head08_1.o", OldHair = "head08_hair_1.o";

        /// <summary>One object: its header size, the vertex layout and its grid of vertices.</summary>
        private class Part
        {
            public int HeaderSize, Rows, Cols, Colors;
            public bool Normals;
            public float Radius, Cy;
            public Part(int headerSize, int rows, int cols, bool normals, int colors, float radius, float cy)
            {
                HeaderSize = headerSize; Rows = rows; Cols = cols; Normals = normals; Colors = colors; Radius = radius; Cy = cy;
            }
        }

        public static void Write(string root)
        {
            // balls: no normals, no colours, object header 132
            Archives.AddZdataFile(NearBall, MakeModel(new[] { 1 }, new Part(132, 6, 8, false, 0, 11f, 0f)), true);
            Archives.AddZdataFile(FarBall, MakeModel(new[] { 1 }, new Part(132, 3, 4, false, 0, 11f, 0f)), true);

            // heads: eyes 156 and no colours, face parts 156 and hair 148 with two colours each
            Part eyes = new Part(156, 2, 4, true, 0, 2f, 70f);
            Part[] face = { new Part(156, 5, 6, true, 2, 10f, 68f), new Part(156, 4, 5, true, 2, 9f, 66f), new Part(156, 3, 5, true, 2, 8f, 64f) };
            Part[] hair = { new Part(148, 4, 6, true, 2, 11f, 74f), new Part(148, 3, 4, true, 2, 12f, 76f) };
            Archives.AddZdataFile(SpecificHead, MakeModel(new[] { 6 }, eyes, face[0], face[1], face[2], hair[0], hair[1]), false);
            Archives.AddZdataFile(GenericFace, MakeModel(new[] { 4 }, Scaled(eyes, 1.1f), Scaled(face[0], 1.1f), Scaled(face[1], 1.1f), Scaled(face[2], 1.1f)), false);
            Archives.AddZdataFile(GenericHair, MakeModel(new[] { 2 }, Scaled(hair[0], 0.9f), Scaled(hair[1], 0.9f)), false);

            // older layout: one face (header 196), then one hair (header 156), normals, no colours
            Archives.AddZdataFile(OldHead, MakeModel(new[] { 1, 1 }, new Part(196, 5, 6, true, 0, 10f, 68f), new Part(156, 3, 5, true, 0, 11f, 74f)), true);
            Archives.AddZdataFile(OldHair, MakeModel(new[] { 1 }, new Part(156, 3, 5, true, 0, 12f, 75f)), false);
        }

        private static Part Scaled(Part p, float k)
        {
            return new Part(p.HeaderSize, p.Rows, p.Cols, p.Normals, p.Colors, p.Radius * k, p.Cy);
        }

        /// <summary>
        /// counts lists the object counts written after the key word and the 0 word, each followed
        /// by that many object offsets (the older layout has a face count and a hair count).
        /// </summary>
        private static byte[] MakeModel(int[] counts, params Part[] parts)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(new byte[64]);
            long[] objectStart = new long[parts.Length];
            for (int p = 0; p < parts.Length; p++)
            {
                objectStart[p] = ms.Position;
                Part part = parts[p];
                for (int i = 0; i < part.HeaderSize; i++) w.Write((byte)(0x20 + (i + p) % 0x5F));
                WriteMesh(w, part);
            }

            w.Seek(0, SeekOrigin.Begin);
            w.Write(KeyWord);
            w.Write(0);
            int next = 0;
            foreach (int c in counts)
            {
                w.Write(c);
                for (int i = 0; i < c; i++) w.Write((int)(objectStart[next++] - 64));
            }
            w.Flush();
            return ms.ToArray();
        }

        /// <summary>
        /// Positions are multiples of 1/64, so the loaders' +100 shift on Y and back leaves them
        /// exact and an unedited model saves byte for byte.
        /// </summary>
        private static float Grid(double v)
        {
            return (float)(Math.Round(v * 64) / 64) + 0f;   // + 0f: no negative zero
        }

        /// <summary>A part of a sphere: Rows x Cols vertices, two triangles per grid cell.</summary>
        private static void WriteMesh(BinaryWriter w, Part p)
        {
            int nVertex = p.Rows * p.Cols;
            int nIndex = (p.Rows - 1) * (p.Cols - 1) * 6;
            int vertexSize = 12 + (p.Normals ? 12 : 0) + 4 * p.Colors + 8;
            long descriptor = w.BaseStream.Position;
            w.Write(nVertex);
            w.Write((int)(descriptor + 16));
            w.Write(nIndex);
            w.Write((int)(descriptor + 16 + nVertex * vertexSize));
            for (int r = 0; r < p.Rows; r++)
            {
                for (int c = 0; c < p.Cols; c++)
                {
                    double lat = Math.PI * (r + 0.5) / p.Rows - Math.PI / 2;
                    double lon = 2 * Math.PI * c / p.Cols;
                    float nx = (float)(Math.Cos(lat) * Math.Cos(lon)), ny = (float)Math.Sin(lat), nz = (float)(Math.Cos(lat) * Math.Sin(lon));
                    w.Write(Grid(nx * p.Radius)); w.Write(Grid(p.Cy + ny * p.Radius)); w.Write(Grid(nz * p.Radius));
                    if (p.Normals) { w.Write(nx); w.Write(ny); w.Write(nz); }
                    for (int k = 0; k < p.Colors; k++) w.Write(0xFF000000u | (uint)(r * 40 << 8) | (uint)(c * 30) | (uint)(k << 16));
                    w.Write((float)c / (p.Cols - 1));
                    w.Write((float)r / (p.Rows - 1));
                }
            }
            for (int r = 0; r < p.Rows - 1; r++)
            {
                for (int c = 0; c < p.Cols - 1; c++)
                {
                    int a = r * p.Cols + c;
                    foreach (int i in new[] { a, a + p.Cols, a + 1, a + 1, a + p.Cols, a + p.Cols + 1 }) w.Write((ushort)i);
                }
            }
        }
    }
}
