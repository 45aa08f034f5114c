// Stands in for the game's commentary speech headers (.hdr) and its song list in zdata, written by
// this program's own code: a player clip (two option bytes a sample), a team clip (one), a stadium
// clip (none), a clip with no target, a header in the older 12-byte layout, and songlist.bin with
// 50 records of 140 bytes and a 4-byte trailer.
//
// A header: int16 speech id, byte option-byte count, byte sample count, int32 target reference
// (-1: none), 2 bytes, int32 index of the last 256-byte block, 2 bytes; per sample a big-endian
// int16 start block and its option bytes; then a tail. The older layout: int16 speech id, int16
// target (0xFFFF: none), the two counts, 2 bytes, int16 last block, 2 bytes, the samples, the tail.
using System.IO;
using System.Text;

namespace GameInstall
{
    public static class Commentary
    {
        public const int PlayerId = 1, TeamId = FifaDb.ClubA, StadiumId = FifaDb.StadiumA;   // player 1 plays for ClubA
        public const string PlayerClip = "cm_player_00001.hdr", TeamClip = "cm_team_1.hdr",
            StadiumClip = "cm_stadium_1.hdr", NoTargetClip = "cm_goal_3.hdr", OldClip = "cm08_player_00001.hdr",
            SongList = "songlist.bin";

        public static void Write(string root)
        {
            Archives.AddZdataFile(PlayerClip, MakeHeader(2017, 2, PlayerId, new short[] { 0, 3, 7 }), false);
            Archives.AddZdataFile(TeamClip, MakeHeader(2007, 1, TeamId, new short[] { 0, 2 }), true);
            Archives.AddZdataFile(StadiumClip, MakeHeader(2034, 0, StadiumId, new short[] { 0, 4, 5, 9 }), false);
            Archives.AddZdataFile(NoTargetClip, MakeHeader(1200, 0, -1, new short[] { 0, 1 }), false);
            Archives.AddZdataFile(OldClip, MakeOldHeader(2017, 0, new short[] { 0, 6 }), false);
            Archives.AddZdataFile(SongList, MakeSongList(), true);
        }

        private static byte[] MakeHeader(short speechId, int nOptionBytes, int target, short[] startBlocks)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(speechId);
            w.Write((byte)nOptionBytes);
            w.Write((byte)startBlocks.Length);
            w.Write(target);
            w.Write((byte)0x11); w.Write((byte)0x22);
            w.Write((int)startBlocks[startBlocks.Length - 1] + 3);
            w.Write((byte)0x55); w.Write((byte)0x66);
            WriteSamples(w, nOptionBytes, startBlocks);
            w.Flush();
            return ms.ToArray();
        }

        private static byte[] MakeOldHeader(short speechId, int nOptionBytes, short[] startBlocks)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(speechId);
            w.Write((short)PlayerId);
            w.Write((byte)nOptionBytes);
            w.Write((byte)startBlocks.Length);
            w.Write((byte)0x11); w.Write((byte)0x22);
            w.Write((short)(startBlocks[startBlocks.Length - 1] + 3));
            w.Write((byte)0x55); w.Write((byte)0x66);
            WriteSamples(w, nOptionBytes, startBlocks);
            w.Flush();
            return ms.ToArray();
        }

        private static void WriteSamples(BinaryWriter w, int nOptionBytes, short[] startBlocks)
        {
            for (int i = 0; i < startBlocks.Length; i++)
            {
                w.Write((byte)(startBlocks[i] >> 8));
                w.Write((byte)startBlocks[i]);
                for (int k = 0; k < nOptionBytes; k++) w.Write((byte)(0x80 + i * 2 + k));
            }
            w.Write(Encoding.ASCII.GetBytes("TAIL"));
        }

        /// <summary>int32 marker, name (8), three info fields (40 each), 8 descriptor bytes.</summary>
        private static byte[] MakeSongList()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            for (int i = 0; i < 50; i++)
            {
                w.Write(0x534F4E47);
                WriteField(w, "song" + i.ToString("D2"), 8);
                WriteField(w, "Title " + i, 40);
                WriteField(w, "Artist " + i, 40);
                WriteField(w, "Album " + i, 40);
                for (int k = 0; k < 8; k++) w.Write((byte)(i + k));
            }
            w.Write(0);
            w.Flush();
            return ms.ToArray();
        }

        private static void WriteField(BinaryWriter w, string s, int width)
        {
            byte[] field = new byte[width];
            Encoding.ASCII.GetBytes(s, 0, s.Length, field, 0);
            w.Write(field);
        }
    }
}
