/*
 * Checks small building blocks one at a time: id allocation in RewardList and TournamentList,
 * day-number date conversion, and reading and writing strings at an offset. It also checks how
 * RecoverableState values combine and what the options dialog does to the export folder. The
 * assembly attribute turns off parallel test runs for the whole assembly, since these tests and
 * the others change FifaEnvironment's static state.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FifaLibrary11;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FifaLibrary11.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void RewardListKeepsIdOrderAndTakesTheLowestFreeId()
        {
            RewardList rewards = new RewardList();
            // Ids run from MinId 0 to MaxId 3, four in all, and inserting 2 and 0 leaves 1 as the
            // lowest free id.
            rewards.MinId = 0;
            rewards.MaxId = 3;
            rewards.InsertId(new Reward(2));
            rewards.InsertId(new Reward(0));
            Assert.Equal(1, rewards.GetNewId());

            // Add3rdKit takes that lowest free id, 1, and the list stays sorted by id as 0, 1, 2.
            Reward third = rewards.Add3rdKit(7);
            Assert.Equal(1, third.Id);
            Assert.Equal(new[] { 0, 1, 2 }, new[] { ((Reward)rewards[0]).Id, ((Reward)rewards[1]).Id, ((Reward)rewards[2]).Id });
            // A second third-kit reward for the same team is refused with null.
            Assert.Null(rewards.Add3rdKit(7));

            // CreateNewId makes an object of the list's own item type, here a Reward with id 3,
            // and inserts it, as SearchId shows.
            IdObject created = rewards.CreateNewId();
            Assert.IsType<Reward>(created);
            Assert.Equal(3, created.Id);
            Assert.Same(created, rewards.SearchId(3));

            // Every id of 0..3 is taken: no new id, CreateNewId makes nothing, Add3rdKit falls back to MaxId.
            Assert.Equal(-1, rewards.GetNewId());
            Assert.Null(rewards.CreateNewId());
            Assert.Equal(3, rewards.Add3rdKit(8).Id);

            // RemoveId matches by id, so a new Reward carrying id 1 removes the stored one and
            // frees id 1 again.
            rewards.RemoveId(new Reward(1));
            Assert.Null(rewards.SearchId(1));
            Assert.Equal(1, rewards.GetNewId());
        }

        [Fact]
        public void TournamentListSkipsDamnedIds()
        {
            TournamentList tournaments = new TournamentList();
            // Ids 1 to 14 are taken, yet the next id is 16, not 15: GetNewId passes over 15.
            for (int id = 1; id <= 14; id++)
                tournaments.InsertId(new Tournament(id));
            Assert.Equal(16, tournaments.GetNewId());
        }

        [Fact]
        public void DatesCountDaysFromTheGamesDayZero()
        {
            // Day 0 is the game's fixed starting day, and converting a date to a day count and
            // back returns the same date.
            Assert.Equal(new DateTime(1582, 10, 14), FifaUtil.ConvertToDate(0));
            DateTime date = new DateTime(2010, 8, 14);
            int days = FifaUtil.ConvertFromDate(date);
            Assert.Equal(156263, days);
            Assert.Equal(date, FifaUtil.ConvertToDate(days));
        }

        [Fact]
        public void StringsAtAPositionLeaveTheStreamWhereItWas()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            // 32 zero bytes leave room for a string written at offset 10 while the stream stands
            // at 4.
            w.Write(new byte[32]);
            w.BaseStream.Position = 4;
            // WriteString seeks to offset 10, writes, puts the position back at 4 and returns the
            // offset just past what it wrote: 10 + 9 + 1 = 20, that is nine bytes of text for the
            // eight characters plus one more byte.
            int next = FifaUtil.WriteString(w, 10, "Calcio é");
            Assert.Equal(4, w.BaseStream.Position);
            Assert.Equal(10 + 9 + 1, next);

            BinaryReader r = new BinaryReader(stream);
            // Reading from position 6, not 4, shows that ReadString also seeks back to wherever
            // the stream was.
            r.BaseStream.Position = 6;
            Assert.Equal("Calcio é", FifaUtil.ReadString(r, 10));
            Assert.Equal(6, r.BaseStream.Position);
        }

        [Fact]
        public void RecoverableStatesCombineInOrder()
        {
            RecoverableState state = new RecoverableState(RecoverableState.Values.Correct);
            // NotRecoverable wins from either side, and combining with Correct never lifts a
            // NotRecoverable state.
            Assert.Equal(RecoverableState.Values.NotRecoverable, state.CombineWith(RecoverableState.Values.NotRecoverable));

            state = new RecoverableState(RecoverableState.Values.NotRecoverable);
            Assert.Equal(RecoverableState.Values.NotRecoverable, state.CombineWith(new RecoverableState(RecoverableState.Values.Correct)));
            Assert.Equal(RecoverableState.Values.NotRecoverable, state.CombineWith(RecoverableState.Values.NotRecoverable));
            Assert.False(state.CanRecover());
        }

        [Fact]
        public void ShowOptionsAppliesTheExportFolderOnOkOnly()
        {
            TestSupport.NewInstall("10", false);
            string before = FifaEnvironment.ExportFolder;
            // the options outlive Initialize: put them back, or later tests export into "chosen"
            UserOptions options = FifaEnvironment.UserOptions;
            bool auto = options.m_AutoExportFolder;
            string folder = options.m_ExportFolder;
            // With the automatic folder switched off, the chosen m_ExportFolder is what OK should
            // apply.
            options.m_AutoExportFolder = false;
            options.m_ExportFolder = "chosen";
            try
            {
                // Cancel closes the dialog captioned Options and leaves ExportFolder as it was.
                Assert.Equal(new[] { "Options" }, TestSupport.CloseDialogs(() => FifaEnvironment.ShowOptions(), DialogResult.Cancel));
                Assert.Equal(before, FifaEnvironment.ExportFolder);

                // Closing with OK applies the options, so ExportFolder becomes chosen.
                TestSupport.CloseDialogs(() => FifaEnvironment.ShowOptions(), DialogResult.OK);
                Assert.Equal("chosen", FifaEnvironment.ExportFolder);
            }
            finally
            {
                options.m_AutoExportFolder = auto;
                options.m_ExportFolder = folder;
            }
        }
    }
}
