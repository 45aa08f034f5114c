/*
 * Displays one fixture as two rows: the tournament and stage with a date picker, then the home and
 * away teams with their scores. Assigning Fixture refreshes every field from the fixture object,
 * and a changed date is reported through the ChangeDate callback. The switch button swaps home and
 * away directly on the shared fixture object.
 */
using System;
using System.Windows.Forms;
using FifaLibrary11;
namespace FifaControls
{
    public partial class FixtureControl : UserControl
    {
        /// <summary>
        /// Receives the fixture being shown and the date picked for it.
        /// </summary>
        public delegate void FixtureDateCallback(Fixture fixture, DateTime date);

        Fixture m_Fixture;
        public FixtureDateCallback ChangeDate;
        public Fixture Fixture
        {
            set
            {
                m_Fixture = value;
				// A null fixture blanks every field and hides the date and switch controls, so
				// nothing can be edited.
				if (m_Fixture == null)
				{
					labelGameDescription.Text = null;
					labelHomeName.Text = null;
					labelAwayName.Text = null;
					textAwayScore.Text = null;
					textHomeScore.Text = null;
					dateTimePicker.Enabled = false;
					buttonSwitch.Visible = false;
				} else {
					// The description comes from the squad found by m_Rtsg; if no squad matches,
					// the description stays empty.
					Squad squad = FifaEnvironment.Tournaments.SearchSquad(m_Fixture.m_Rtsg);
					if (squad != null)
					{
						labelGameDescription.Text = squad.m_Group.m_Turn.m_Tournament.ToString() + " " + squad.m_Group.m_Turn.ToString();
					} else {
						labelGameDescription.Text = null;
					}
					if (m_Fixture.m_HomeTeam != null)
					{
						labelHomeName.Text = m_Fixture.m_HomeTeam.m_Name;
					} else {
						labelHomeName.Text = "____________";
					}
					if (m_Fixture.m_AwayTeam != null)
					{
						labelAwayName.Text = m_Fixture.m_AwayTeam.m_Name;
					} else {
						labelAwayName.Text = "____________";
					}
					// A negative score shows as an empty box, so -1 displays blank while 0
					// displays "0".
					if (m_Fixture.m_home_score >= 0)
					{
						textHomeScore.Text = m_Fixture.m_home_score.ToString();
					} else {
						textHomeScore.Text = null;
					}
					if (m_Fixture.m_away_score >= 0)
					{
						textAwayScore.Text = m_Fixture.m_away_score.ToString();
					} else {
						textAwayScore.Text = null;
					}
					// Assigning Value raises ValueChanged whenever the date differs from the one
					// shown, so ChangeDate fires on every such load. m_Fixture is assigned first,
					// so the callback receives the new fixture. The range left by an earlier future game
					// is lifted first, or a date outside it could not be shown.
					dateTimePicker.MinDate = DateTimePicker.MinimumDateTime;
					dateTimePicker.MaxDate = DateTimePicker.MaximumDateTime;
					dateTimePicker.Value = m_Fixture.m_GameDate;
					dateTimePicker.Enabled = m_Fixture.IsFuture();
					// Only a future game gets an editable date, limited to the range from
					// TodayGameDate to s_LastGameDate; the switch button follows the same rule.
					if (dateTimePicker.Enabled)
					{
						dateTimePicker.MinDate = Fixture.TodayGameDate;
						dateTimePicker.MaxDate = Fixture.s_LastGameDate;
					}
					buttonSwitch.Visible = dateTimePicker.Enabled;
				}
            }
            get
            {
                return m_Fixture;
            }
        }
        public FixtureControl()
        {
            InitializeComponent();
        }

        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // With no handler attached, a date change is shown but not passed on.
            if (ChangeDate != null)
            {
                ChangeDate(m_Fixture, dateTimePicker.Value);
            }
        }

        private void buttonSwitch_Click(object sender, EventArgs e)
        {
			if (m_Fixture == null)
			{
				return;
			}
			// Teams and ids are exchanged on the fixture itself, and the labels are swapped in
			// place instead of reassigning Fixture, so the date picker is left untouched and
			// ChangeDate is not raised.
			Team tmp = m_Fixture.m_HomeTeam;
			m_Fixture.m_HomeTeam = m_Fixture.m_AwayTeam;
			m_Fixture.m_AwayTeam = tmp;
			int id = m_Fixture.m_home_id;
			m_Fixture.m_home_id = m_Fixture.m_away_id;
			m_Fixture.m_away_id = id;
			string name = labelHomeName.Text;
			labelHomeName.Text = labelAwayName.Text;
			labelAwayName.Text = name;
        }
    }
}
