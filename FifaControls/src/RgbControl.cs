/*
 * Every track bar change rebuilds the picture from the copy of the pixels taken at construction.
 * It never builds on the last shown result, so moving all three bars back to 0 gives the original
 * picture exactly. The pixels are read and written as 32-bit ARGB ints, one per pixel, in rows of
 * Width. Each write refreshes the viewer's picture.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FifaControls
{
	/// <summary>
	/// Shifts the red, green and blue of every pixel of the viewer's live bitmap by the values of
	/// three track bars (-255..255, clamped into 0..255), refreshing the viewer at each change.
	/// OK keeps the change; Cancel, or closing the dialog any other way, puts the pixels back.
	/// </summary>
	public class RgbControl : Form
	{
		private Bitmap m_Bitmap;
		private ViewerMesh m_Viewer;
		private int[] m_OriginalPixels;

		public TrackBar trackBarRed;
		public TrackBar trackBarGreen;
		public TrackBar trackBarBlue;
		public Button buttonOk;
		public Button buttonCancel;

		public RgbControl(Bitmap bitmap, ViewerMesh viewer)
		{
			m_Bitmap = bitmap;
			m_Viewer = viewer;
			InitializeComponent();
			// This runs after InitializeComponent, so the snapshot holds the bitmap before any bar
			// has moved.
			m_OriginalPixels = ReadPixels();
		}

		#region Pixels
		private int[] ReadPixels()
		{
			Rectangle rect = new Rectangle(0, 0, m_Bitmap.Width, m_Bitmap.Height);
			BitmapData data = m_Bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int[] pixels = new int[m_Bitmap.Width * m_Bitmap.Height];
			for (int y = 0; y < m_Bitmap.Height; y++)
			{
				// Rows are copied one by one because Stride, the byte step between rows, can be
				// larger than Width * 4.
				Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), pixels, y * m_Bitmap.Width, m_Bitmap.Width);
			}
			m_Bitmap.UnlockBits(data);
			return pixels;
		}

		private void WritePixels(int[] pixels)
		{
			Rectangle rect = new Rectangle(0, 0, m_Bitmap.Width, m_Bitmap.Height);
			// WriteOnly is enough because the loop overwrites every pixel of the locked rectangle.
			BitmapData data = m_Bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < m_Bitmap.Height; y++)
			{
				Marshal.Copy(pixels, y * m_Bitmap.Width, IntPtr.Add(data.Scan0, y * data.Stride), m_Bitmap.Width);
			}
			m_Bitmap.UnlockBits(data);
			if (m_Viewer != null)
			{
				m_Viewer.picture.Refresh();
			}
		}

		private static int Shift(int channel, int delta)
		{
			channel += delta;
			// For example, 200 + 100 gives 300, which becomes 255, and 30 - 50 gives -20, which
			// becomes 0.
			return channel < 0 ? 0 : (channel > 255 ? 255 : channel);
		}

		private void ApplyRgb()
		{
			int dr = trackBarRed.Value;
			int dg = trackBarGreen.Value;
			int db = trackBarBlue.Value;
			// A new array is built from m_OriginalPixels each time, so the three deltas are always
			// measured from the original and never add up over several changes.
			int[] pixels = new int[m_OriginalPixels.Length];
			for (int i = 0; i < pixels.Length; i++)
			{
				int p = m_OriginalPixels[i];
				int r = Shift((p >> 16) & 0xff, dr);
				int g = Shift((p >> 8) & 0xff, dg);
				int b = Shift(p & 0xff, db);
				// Only the colour bytes are replaced, and the alpha byte of the original pixel is
				// kept.
				pixels[i] = (int)(p & 0xff000000) | (r << 16) | (g << 8) | b;
			}
			WritePixels(pixels);
		}
		#endregion

		#region Events
		private void trackBar_ValueChanged(object sender, EventArgs e)
		{
			ApplyRgb();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Any close that is not OK puts the snapshot back, whether by the Cancel button,
			// Escape through CancelButton, or the close box.
			if (this.DialogResult != DialogResult.OK)
			{
				WritePixels(m_OriginalPixels);
			}
			base.OnFormClosed(e);
		}
		#endregion

		#region Layout
		private TrackBar AddTrackBar(string name, int y)
		{
			Label label = new Label();
			label.Text = name;
			label.Location = new Point(8, y + 8);
			label.Size = new Size(44, 20);
			TrackBar trackBar = new TrackBar();
			trackBar.Minimum = -255;
			trackBar.Maximum = 255;
			trackBar.TickFrequency = 32;
			trackBar.LargeChange = 16;
			trackBar.Location = new Point(56, y);
			trackBar.Size = new Size(260, 45);
			// The handler is attached only after the range is set, and ApplyRgb needs
			// m_OriginalPixels, which the constructor fills after layout.
			trackBar.ValueChanged += new EventHandler(trackBar_ValueChanged);
			this.Controls.Add(label);
			this.Controls.Add(trackBar);
			return trackBar;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			trackBarRed = AddTrackBar("Red", 8);
			trackBarGreen = AddTrackBar("Green", 56);
			trackBarBlue = AddTrackBar("Blue", 104);

			buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Location = new Point(160, 156);
			buttonOk.Size = new Size(75, 23);
			buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(241, 156);
			buttonCancel.Size = new Size(75, 23);
			this.Controls.Add(buttonOk);
			this.Controls.Add(buttonCancel);

			this.AcceptButton = buttonOk;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(326, 188);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "RGB";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
