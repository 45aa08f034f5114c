using System;
using System.Drawing;
using System.Windows.Forms;

namespace FifaLibrary11
{
    /// <summary>
    /// The user's choices about what may be saved and where exported files go, kept in memory.
    /// </summary>
    public class UserOptions
    {
        /// <summary>
        /// These are public fields that other code reads directly. By default every kind of save is
        /// allowed and exports go to the documents folder.
        /// </summary>
        public bool m_SaveDatabase = true;
        public bool m_SaveGui = true;
        public bool m_SaveZdata = true;
        public bool m_SaveGuiInFolder = false;
        public bool m_SaveZdataInFolder = false;
        public bool m_SpecificZdata = false;
        /// <summary>
        /// This is used only when m_SpecificZdata is true; the dialog limits it to 0..99.
        /// </summary>
        public int m_ZdataNumber = 0;
        public bool m_AutoExportFolder = true;
        public string m_ExportFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public UserOptions()
        {
        }

        /// <summary>A dialog editing the options; OK keeps the edited values.</summary>
        public DialogResult ShowOptions()
        {
            Form form = new Form();
            form.Text = "Options";
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.ClientSize = new Size(360, 300);
            // Each AddCheckBox moves y down 30 pixels. Seven boxes take y from 10 to 220, which
            // puts the text box at 220, just above the buttons at 260. One more row would overlap
            // the buttons.
            int y = 10;
            CheckBox saveDatabase = AddCheckBox(form, "Save the database", m_SaveDatabase, ref y);
            CheckBox saveGui = AddCheckBox(form, "Save the graphic packages", m_SaveGui, ref y);
            CheckBox saveZdata = AddCheckBox(form, "Save into zdata", m_SaveZdata, ref y);
            CheckBox saveGuiInFolder = AddCheckBox(form, "Save graphics into folders", m_SaveGuiInFolder, ref y);
            CheckBox saveZdataInFolder = AddCheckBox(form, "Save zdata files into folders", m_SaveZdataInFolder, ref y);
            CheckBox specificZdata = AddCheckBox(form, "Import into zdata number:", m_SpecificZdata, ref y);
            NumericUpDown zdataNumber = new NumericUpDown();
            zdataNumber.Minimum = 0;
            zdataNumber.Maximum = 99;
            // NumericUpDown throws if Value lies outside Minimum..Maximum, so an out-of-range
            // field is clamped first: 150 shows as 99.
            zdataNumber.Value = Math.Max(0, Math.Min(99, m_ZdataNumber));
            // AddCheckBox has already advanced y, so y - 30 is the row of the box just added, and
            // the number sits beside its label.
            zdataNumber.Location = new Point(220, y - 30);
            form.Controls.Add(zdataNumber);
            CheckBox autoExportFolder = AddCheckBox(form, "Export into the documents folder", m_AutoExportFolder, ref y);
            TextBox exportFolder = new TextBox();
            exportFolder.Text = m_ExportFolder;
            exportFolder.Location = new Point(10, y);
            exportFolder.Width = 340;
            form.Controls.Add(exportFolder);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(190, 260);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(275, 260);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            // Enter acts as OK and Escape as Cancel.
            form.AcceptButton = ok;
            form.CancelButton = cancel;

            DialogResult result = form.ShowDialog();
            // Cancel or closing the window leaves every field as it was, including the number.
            if (result == DialogResult.OK)
            {
                m_SaveDatabase = saveDatabase.Checked;
                m_SaveGui = saveGui.Checked;
                m_SaveZdata = saveZdata.Checked;
                m_SaveGuiInFolder = saveGuiInFolder.Checked;
                m_SaveZdataInFolder = saveZdataInFolder.Checked;
                m_SpecificZdata = specificZdata.Checked;
                m_ZdataNumber = (int)zdataNumber.Value;
                m_AutoExportFolder = autoExportFolder.Checked;
                m_ExportFolder = exportFolder.Text;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after the values are read.
            form.Dispose();
            return result;
        }

        private static CheckBox AddCheckBox(Form form, string text, bool value, ref int y)
        {
            CheckBox box = new CheckBox();
            box.Text = text;
            box.Checked = value;
            box.Location = new Point(10, y);
            box.AutoSize = true;
            form.Controls.Add(box);
            y += 30;
            return box;
        }
    }
}
