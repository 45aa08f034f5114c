/*
 * Drives Windows Forms controls from code. ViewerMesh has mesh points that are dragged over a
 * picture, shifted by offsets and written into a .x file as texture coordinates; the tests also
 * cover the RGB dialog it opens. FixtureControl is fed fixtures from the career file of a test
 * install. Mouse work is always GetCursor, which picks the point near the cursor, followed by
 * MoveXY, which drags what was picked. The RGB dialog is reached through a timer that ticks while
 * the dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FifaControls;
using Xunit;
using Career = GameInstall.Career;

namespace FifaLibrary11.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// A solid bitmap of the given size, so mesh points lie over a plain picture and pixel
        /// checks are simple.
        /// </summary>
        private static Bitmap Filled(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    bitmap.SetPixel(x, y, color);
            return bitmap;
        }

        [Fact]
        public void ViewerMeshDragsOnePointOrTheWholeMeshWithPointZero()
        {
            // X and Y are parallel arrays of point coordinates for the default mesh; clones keep
            // the starting values for comparison.
            using (ViewerMesh viewer = new ViewerMesh())
            {
                viewer.Picture = Filled(256, 256, Color.Gray);
                int[] x0 = (int[])viewer.X.Clone();
                int[] y0 = (int[])viewer.Y.Clone();

                // Nothing hovered yet: nothing moves.
                viewer.MoveXY(200, 200);
                Assert.Equal(x0, viewer.X);

                // Within 2 pixels of point 5 (151, 133): that point alone follows the mouse, unclamped.
                Assert.Same(Cursors.Hand, viewer.GetCursor(153, 131));
                viewer.MoveXY(-10, 20);
                Assert.Equal(new[] { -10, 20 }, new[] { viewer.X[5], viewer.Y[5] });
                Assert.Equal(x0[6], viewer.X[6]);
                // Hovering away from every point clears the pick.
                Assert.Same(Cursors.Default, viewer.GetCursor(0, 250));
                // Away from every point again: a drag moves nothing.
                viewer.MoveXY(40, 40);
                Assert.Equal(new[] { -10, 20 }, new[] { viewer.X[5], viewer.Y[5] });

                // Point 0 (127, 105) takes the whole mesh along; points pushed past the picture stop at its edge.
                Assert.Same(Cursors.SizeAll, viewer.GetCursor(128, 104));
                // Point 0 goes from (127, 105) to (227, 105), so every point moves by +100 in x
                // and 0 in y. Point 5 goes from -10 to 90, and point 16 is clamped to 255, the
                // last column of the 256-wide picture.
                viewer.MoveXY(227, 105);
                Assert.Equal(x0[1] + 100, viewer.X[1]);
                Assert.Equal(y0[1], viewer.Y[1]);
                Assert.Equal(255, viewer.X[16]);
                Assert.Equal(90, viewer.X[5]);
            }
        }

        [Fact]
        public void ViewerMeshOffsetsMoveTheMeshAndItsInsideRectangle()
        {
            using (ViewerMesh viewer = new ViewerMesh())
            {
                // Without offsets, the inside rectangle starts at (81, 76).
                Assert.Equal(new Rectangle(81, 76, 92, 28), viewer.GetInsideRectangle());
                viewer.XOffset = 10;
                viewer.YOffset = -5;
                // Offsets replace each other rather than add up: after 10 and then 4, x is 81 + 4
                // = 85, and y is 76 - 5 = 71; point 0 moves the same way, to 127 + 4.
                viewer.XOffset = 4;
                Assert.Equal(new Rectangle(85, 71, 92, 28), viewer.GetInsideRectangle());
                Assert.Equal(127 + 4, viewer.X[0]);
            }
        }

        [Fact]
        public void MergeWritesTheMeshTextureCoordinatesIntoRealTexture()
        {
            string folder = TestSupport.NewFolder();
            try
            {
                string xFile = Path.Combine(folder, "head.x");
                // A 367-line file whose lines name their own number, so replaced lines stand out.
                File.WriteAllLines(xFile, Enumerable.Range(1, 367).Select(i => "line " + i).ToArray());
                // Merge writes its result as RealTexture.x in the same folder as the source file.
                string merged = Path.Combine(folder, "RealTexture.x");
                using (ViewerMesh viewer = new ViewerMesh())
                {
                    // No picture: nothing is written.
                    viewer.Merge(xFile);
                    Assert.False(File.Exists(merged));

                    viewer.Picture = Filled(256, 128, Color.Gray);
                    // Picks point 0 at (127, 105) and drags the whole mesh by (+3, -5) before
                    // merging.
                    viewer.GetCursor(127, 105);
                    viewer.MoveXY(130, 100);
                    viewer.Merge(xFile);

                    string[] lines = File.ReadAllLines(merged);
                    Assert.Equal(367, lines.Length);
                    Assert.Equal(new[] { "line 1", "line 254", "line 291", "line 367" },
                        new[] { lines[0], lines[253], lines[290], lines[366] });
                    // Lines at indexes 254 to 289 hold the 36 points as u;v; plus a comma, and the
                    // last ends in ;; instead. u is X over the picture width 256 and v is Y over
                    // its height 128, written in the invariant culture; all other lines are copied
                    // unchanged.
                    for (int i = 0; i < 36; i++)
                    {
                        string line = lines[254 + i];
                        Assert.EndsWith(i < 35 ? ";," : ";;", line);
                        string[] uv = line.Split(';');
                        Assert.Equal(viewer.X[i] / 256f, float.Parse(uv[0], CultureInfo.InvariantCulture), 5);
                        Assert.Equal(viewer.Y[i] / 128f, float.Parse(uv[1], CultureInfo.InvariantCulture), 5);
                    }
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Clicks the viewer's RGB button and runs act on the dialog once it is open.</summary>
        private static void RunRgbDialog(ViewerMesh viewer, Action<RgbControl> act)
        {
            // An exception thrown inside the tick cannot reach xUnit directly, so it is kept here
            // and rethrown once the dialog has closed.
            Exception error = null;
            // A Windows Forms timer ticks on this thread's message loop, which keeps running while
            // the dialog is open, so the tick can reach the dialog before PerformClick returns.
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += (s, e) =>
                {
                    RgbControl dialog = Application.OpenForms.OfType<RgbControl>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    // Stopping first makes act run only once, even if it takes longer than a tick.
                    timer.Stop();
                    // On failure the dialog is closed, so the click returns and the test does not
                    // hang.
                    try { act(dialog); }
                    catch (Exception ex) { error = ex; dialog.Close(); }
                };
                timer.Start();
                viewer.buttonRgbControl.PerformClick();
            }
            if (error != null)
                throw error;
        }

        [Fact]
        public void RgbDialogChangesThePictureAndReportsItOnOkOnly()
        {
            using (ViewerMesh viewer = new ViewerMesh())
            {
                Color original = Color.FromArgb(255, 100, 50, 20);
                Bitmap bitmap = Filled(16, 16, original);
                viewer.Picture = bitmap;
                int changed = 0;
                viewer.ImageChanged = (sender, b) => { Assert.Same(bitmap, b); changed++; return true; };

                RunRgbDialog(viewer, dialog =>
                {
                    // Red 100 + 100 = 200, and blue 20 - 30 = -10, clamped to 0; the bitmap shows
                    // the change while the dialog is still open.
                    dialog.trackBarRed.Value = 100;
                    dialog.trackBarBlue.Value = -30;
                    Assert.Equal(Color.FromArgb(255, 200, 50, 0), bitmap.GetPixel(3, 3));
                    dialog.buttonCancel.PerformClick();
                });
                // Cancel puts the original pixels back and does not call ImageChanged.
                Assert.Equal(0, changed);
                Assert.Equal(original, bitmap.GetPixel(3, 3));

                RunRgbDialog(viewer, dialog =>
                {
                    // Green 50 + 250 = 300 is clamped to 255; the red change from the cancelled
                    // run is gone, so red is 100 again.
                    dialog.trackBarGreen.Value = 250;
                    dialog.buttonOk.PerformClick();
                });
                // OK calls ImageChanged once, with the viewer's own bitmap.
                Assert.Equal(1, changed);
                Assert.Equal(Color.FromArgb(255, 100, 255, 20), bitmap.GetPixel(3, 3));
            }
        }

        [Fact]
        public void FixtureControlShowsACareerFixtureAndSwitchesItsTeams()
        {
            string root = TestSupport.NewInstall();
            // Points the environment at the career file in the test install and loads its lists,
            // including the fixtures.
            FifaEnvironment.CareerFileName = TestSupport.InstallFile(root, Career.CareerFileName);
            Assert.True(FifaEnvironment.OpenCareerFile());
            FifaEnvironment.LoadCareerLists((EFifaObjects)(-1));
            Fixture[] fixtures = FifaEnvironment.Fixtures.Cast<Fixture>().ToArray();
            Fixture played = fixtures.Single(f => f.m_GameDate == Career.FirstGame);
            // One fixture already played on the first game date, and one cup game still to come.
            Fixture future = fixtures.Single(f => f.m_GameDate == new DateTime(2010, 9, 4));

            using (Form form = new Form())
            {
                FixtureControl control = new FixtureControl();
                form.Controls.Add(control);
                form.Show();
                Button switchButton = (Button)control.panelResult.Controls["buttonSwitch"];
                List<Tuple<Fixture, DateTime>> changes = new List<Tuple<Fixture, DateTime>>();
                // ChangeDate records each date the control reports, paired with its fixture.
                control.ChangeDate = (f, date) => changes.Add(Tuple.Create(f, date));

                // A future game: editable from today's game date to the last one.
                control.Fixture = future;
                Team home = future.m_HomeTeam, away = future.m_AwayTeam;
                int homeId = future.m_home_id, awayId = future.m_away_id;
                Assert.Equal("Cup Turn 1", control.labelGameDescription.Text);
                Assert.Equal(new[] { home.m_Name, away.m_Name, "", "" },
                    new[] { control.labelHomeName.Text, control.labelAwayName.Text, control.textHomeScore.Text, control.textAwayScore.Text });
                Assert.Equal(future.m_GameDate, control.dateTimePicker.Value);
                Assert.True(control.dateTimePicker.Enabled);
                Assert.Equal(Career.TodayGame, control.dateTimePicker.MinDate);
                Assert.Equal(Career.LastGame, control.dateTimePicker.MaxDate);
                Assert.True(switchButton.Visible);
                // Setting the fixture already reports its current date once.
                Assert.Equal(Tuple.Create(future, future.m_GameDate), changes.Last());

                control.dateTimePicker.Value = new DateTime(2010, 10, 2);
                Assert.Equal(Tuple.Create(future, new DateTime(2010, 10, 2)), changes.Last());

                // Switching swaps both the teams and their ids on the fixture itself, and the
                // labels follow.
                switchButton.PerformClick();
                Assert.Equal(new object[] { away, home, awayId, homeId },
                    new object[] { future.m_HomeTeam, future.m_AwayTeam, future.m_home_id, future.m_away_id });
                Assert.Equal(new[] { away.m_Name, home.m_Name },
                    new[] { control.labelHomeName.Text, control.labelAwayName.Text });

                // A played game: its scores, read-only, no switch.
                control.Fixture = played;
                Assert.Equal(new[] { "1", "1" }, new[] { control.textHomeScore.Text, control.textAwayScore.Text });
                Assert.Equal(played.m_GameDate, control.dateTimePicker.Value);
                Assert.False(control.dateTimePicker.Enabled);
                Assert.False(switchButton.Visible);

                // No team or no score: blanks.
                played.m_HomeTeam = null;
                played.m_away_score = -1;
                control.Fixture = played;
                Assert.Equal(new[] { "____________", "1", "" },
                    new[] { control.labelHomeName.Text, control.textHomeScore.Text, control.textAwayScore.Text });

                // Null clears the text and disables the date picker.
                control.Fixture = null;
                Assert.Equal(new[] { "", "", "" },
                    new[] { control.labelGameDescription.Text, control.labelHomeName.Text, control.textHomeScore.Text });
                Assert.False(control.dateTimePicker.Enabled);
            }
        }
    }
}
