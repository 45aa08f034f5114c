// Shows the two controls on one window: a FixtureControl for a fixture of a career save (a future
// one when there is one, so its date can be changed) and a ViewerMesh holding the home team's game
// logo. Usage: ControlsExample <career file>, with the game installed (stubs/GameInstall makes a
// stand-in install and career save).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FifaControls;
using FifaLibrary11;

namespace ControlsExample
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1 || !FifaEnvironment.Initialize() || !FifaEnvironment.OpenFifaDb() || !FifaEnvironment.OpenLangDb())
            {
                Console.WriteLine("usage: ControlsExample <career file>, with the game installed");
                return 1;
            }
            FifaEnvironment.OpenFat();
            FifaEnvironment.CareerFileName = args[0];
            if (!FifaEnvironment.OpenCareerFile())
            {
                Console.WriteLine("cannot open the career file " + args[0]);
                return 1;
            }
            FifaEnvironment.LoadCareerLists((EFifaObjects)(-1));

            Fixture fixture = null;
            foreach (Fixture f in FifaEnvironment.Fixtures)
                if (fixture == null || (f.IsFuture() && !fixture.IsFuture()))
                    fixture = f;

            Form form = new Form();
            form.Text = "Controls example";
            Label status = new Label();
            status.Dock = DockStyle.Bottom;

            FixtureControl fixtureControl = new FixtureControl();
            fixtureControl.Dock = DockStyle.Top;
            fixtureControl.Fixture = fixture;
            fixtureControl.ChangeDate = delegate(Fixture f, DateTime date) { status.Text = "New date " + date.ToShortDateString(); };

            ViewerMesh viewer = new ViewerMesh();
            viewer.Location = new Point(0, fixtureControl.Height + 4);
            viewer.ImageChanged = delegate(object sender, Bitmap bitmap) { status.Text = "Picture changed"; return true; };
            Bitmap logo = (fixture != null && fixture.m_HomeTeam != null) ? fixture.m_HomeTeam.GetGameLogo() : null;
            if (logo != null)
                viewer.Picture = FshUtil.ResizeBitmap(logo, 256, 256, InterpolationMode.NearestNeighbor);
            viewer.picture.Height = 256;
            viewer.Size = new Size(fixtureControl.Width, 256 + 25);

            form.ClientSize = new Size(fixtureControl.Width, viewer.Bottom + status.Height);
            form.Controls.Add(viewer);
            form.Controls.Add(fixtureControl);
            form.Controls.Add(status);
            Application.Run(form);
            return 0;
        }
    }
}
