/*
 * A Windows Forms control that shows one picture and lets the user drag a fixed wireframe of 36
 * points and 59 triangles over it, then writes the point positions as 0..1 texture coordinates
 * into a copy of a text model file. A picture comes from a bitmap file or from the first image of
 * an fsh archive, is copied by FshUtil.ResizeBitmap, and is kept both in m_Bitmap and as the
 * PictureBox background. While the Edit Mesh button is checked, mouse moves call GetCursor to pick
 * a point into m_CurrentAction, and a drag calls MoveXY and then Draw, which paints lines straight
 * onto m_Graphics. Merge calls ComputeUvMap, which divides each point by the picture size, so a
 * picture must be loaded before either is used.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

using FifaLibrary11;

namespace FifaControls
{
	public class ViewerMesh : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Returning false rejects the import, and ImportImage then shows the previous picture
		/// again.
		/// </summary>
		public delegate bool ImageImportHandler(object sender, Bitmap bitmap);
		/// <summary>
		/// The shown code ignores the returned value of this handler.
		/// </summary>
		public delegate bool ImageChangedHandler(object sender, Bitmap bitmap);

		/// <summary>
		/// 1 from a press in edit mode until the release, 0 otherwise; only MouseMove reads it.
		/// </summary>
		private int m_MouseState;
		/// <summary>
		/// Always the same object as picture.BackgroundImage, because the Picture setter writes
		/// both.
		/// </summary>
		private Image m_Bitmap;
		/// <summary>
		/// Tied to the PictureBox at the size it had when created; ImportImage makes a new one
		/// after resizing the box.
		/// </summary>
		private Graphics m_Graphics;

		/// <summary>
		/// The current shift of every point; the setters move all points by the change in offset.
		/// </summary>
		private int m_XOffset;
		private int m_YOffset;

		/// <summary>
		/// Set once in the constructor; it bounds the point loops and sizes m_X, m_Y and m_UvMap.
		/// </summary>
		private int m_NPoints;
		
		/// <summary>
		/// Pixel positions within the picture; index i of m_X and m_Y together form point i.
		/// </summary>
		private int[] m_X;
		private int[] m_Y;
		
		private int m_NTriangles;
		private int[] m_A;
		private int[] m_B;
		private int[] m_C;

		private Pen m_Pen;

		/// <summary>
		/// Index of the point chosen by GetCursor: 0 moves the whole mesh, 1..35 one point, -1
		/// nothing.
		/// </summary>
		private int m_CurrentAction = -1;

		/// <summary>
		/// One row per point, with u in column 0 and v in column 1, filled by ComputeUvMap.
		/// </summary>
		private float[,] m_UvMap;
		private string m_XFileName;
		private string m_MergedFileName;
		private TextReader m_TextReader;

		/// <summary>
		/// Start folder for every file dialog; each dialog closed with OK stores the chosen file's
		/// folder here.
		/// </summary>
		private string m_CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		/// <summary>
		/// Raised by ImportImage after the new picture is shown.
		/// </summary>
		public ImageImportHandler ImageImport;
		/// <summary>
		/// Raised only after the RGB dialog closes with OK.
		/// </summary>
		public ImageChangedHandler ImageChanged;

		public int XOffset
		{
			get
			{
				return m_XOffset;
			}
			set
			{
				// Moves every point by the change in offset, e.g. going from 0 to 10 adds 10 to
				// each x.
				int offset = value - m_XOffset;
				m_XOffset = value;
				for (int i = 0; i < m_NPoints; i++)
				{
					m_X[i] += offset;
				}
			}
		}

		/// <summary>
		/// Same as XOffset for y, e.g. going from 20 to 5 subtracts 15 from every y.
		/// </summary>
		public int YOffset
		{
			get
			{
				return m_YOffset;
			}
			set
			{
				int offset = value - m_YOffset;
				m_YOffset = value;
				for (int i = 0; i < m_NPoints; i++)
				{
					m_Y[i] += offset;
				}
			}
		}

		/// <summary>
		/// Arrays are reference types, so the getter hands out the live array and writes through it
		/// move the points at once.
		/// </summary>
		public int[] X 
		{
			get 
			{
				return m_X;
			}
			set 
			{
				m_X = value;
			}
		}

		public int[] Y 
		{
			get 
			{
				return m_Y;
			}
			set 
			{
				m_Y = value;
			}
		}

		public Pen Pen 
		{
			get 
			{
				return m_Pen;
			}
			set 
			{
				m_Pen = value;
			}
		}

		/// <summary>
		/// Write only; the value is used as the start folder of the next file dialog.
		/// </summary>
		public string CurrentFolder 
		{
			set 
			{
				m_CurrentFolder = value;
			}
		}

		/// <summary>
		/// Hides or shows the tool strip holding all import, export and mesh buttons.
		/// </summary>
		public bool ButtonStripVisible 
		{
			get 
			{
				return toolStrip.Visible;
			}
			set 
			{
				toolStrip.Visible = value;
			}
		}

		/// <summary>
		/// Reads 367 lines from the source file: the first 254 and the last 77 are copied as they
		/// are, and the 36 lines between them are replaced by one u,v line per point, in point
		/// order. StreamReader.ReadLine returns null past the end of a short file, and WriteLine
		/// then writes an empty line.
		/// </summary>
		public void Merge( string xfileName ) 
		{
			m_XFileName = xfileName;
			// Writes the model to RealTexture.x beside the source file. Nothing is written when no
			// picture is loaded.
			m_MergedFileName = Path.GetDirectoryName( xfileName ) + "\\RealTexture.x";

			if( m_Bitmap == null )
			{
				return;
			}
			
			ComputeUvMap();

			// The reader is opened before the try, so a failure to open the source leaves nothing
			// to close.
			StreamReader sr = File.OpenText( m_XFileName );
			StreamWriter sw = null;
			// sw stays null until CreateText succeeds, so the finally block closes only the
			// writers that were opened.
			try
			{
				sw = File.CreateText( m_MergedFileName );

				int i;
				for( i = 1; i < 255; i++ )
				{
					sw.WriteLine( sr.ReadLine() );
				}
				
				int i2 = 0;
				string s;
					
				for(i = 255; i < 290; i++ )
				{
					sr.ReadLine();
					s = m_UvMap[i2,0].ToString() + "; " + m_UvMap[i2,1].ToString() + ";";
					// Turns a decimal comma from the current culture into a point, e.g. "0,5" becomes
					// "0.5". The "; " separator has no comma, so it is not touched.
					s = s.Replace( ',', '.' );
					s += ",";
					sw.WriteLine( s );
					i2++;
				}
				// Point 35 is written like the others but ends with ";" instead of ",".
				sr.ReadLine();
				s = m_UvMap[i2,0].ToString() + "; " + m_UvMap[i2,1].ToString() + ";";
				s = s.Replace( ',', '.' );
				s += ";";
				sw.WriteLine( s );

				for(i = 291; i <= 367; i++ )
				{
					sw.WriteLine( sr.ReadLine() );
				}
			}
			finally
			{
				if( sw != null )
				{
					sw.Close();
				}
				sr.Close();
			}
		}

		/// <summary>
		/// Turns pixel positions into 0..1 texture coordinates, e.g. x 127 on a 256 wide picture
		/// gives 0.496. A picture must be loaded, because its size is the divisor.
		/// </summary>
		public void ComputeUvMap() 
		{
			// MoveXY does not clamp a point dragged alone, so such a point can give values below 0
			// or above 1 here.
			for( int i = 0; i < m_NPoints; i++ )
			{
				m_UvMap[i,0] = (float)m_X[i] / m_Bitmap.Width;
				m_UvMap[i,1] = (float)m_Y[i] / m_Bitmap.Height;
			}
		}

		/// <summary>
		/// The getter reads the PictureBox, while the setter also keeps m_Bitmap in step, so both
		/// paths see the same image.
		/// </summary>
		public Image Picture 
		{
			get 
			{
				return picture.BackgroundImage;
			}
			set 
			{
				m_Bitmap = value;
				picture.BackgroundImage = value;
				// Export is offered only while a picture is loaded.
				if( value == null )
				{
					buttonExportImage.Enabled = false;
					buttonExportFsh.Enabled = false;
				}
				else
				{
					buttonExportImage.Enabled = true;
					buttonExportFsh.Enabled = true;
				}
			}
		}

		public ViewerMesh()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
			// The surface is taken before any picture is loaded, at the box size set by
			// InitializeComponent.
			m_Graphics = picture.CreateGraphics();

			// The mesh shape below is fixed; X, Y and the UV table are all sized by this count.
			m_NPoints = 36;
			m_X = new int[m_NPoints];
			m_Y = new int[m_NPoints];


			// The offsets are still 0 here, so point 0 starts at x 127 (383 - 256), y 105.
			m_X[ 0] = m_XOffset + 383 - 256;
			m_X[ 1] = m_XOffset + 376 - 256;
			m_X[ 2] = m_XOffset + 390 - 256;
			m_X[ 3] = m_XOffset + 383 - 256;
			m_X[ 4] = m_XOffset + 359 - 256;
			m_X[ 5] = m_XOffset + 407 - 256;
			m_X[ 6] = m_XOffset + 383 - 256;
			m_X[ 7] = m_XOffset + 359 - 256;
			m_X[ 8] = m_XOffset + 408 - 256;
			m_X[ 9] = m_XOffset + 322 - 256;
			m_X[10] = m_XOffset + 443 - 256;
			m_X[11] = m_XOffset + 313 - 256;
			m_X[12] = m_XOffset + 453 - 256;
			m_X[13] = m_XOffset + 346 - 256;
			m_X[14] = m_XOffset + 420 - 256;
			m_X[15] = m_XOffset + 310 - 256;
			m_X[16] = m_XOffset + 456 - 256;
			m_X[17] = m_XOffset + 323 - 256;
			m_X[18] = m_XOffset + 443 - 256;
			m_X[19] = m_XOffset + 363 - 256;
			m_X[20] = m_XOffset + 403 - 256;
			m_X[21] = m_XOffset + 383 - 256;
			m_X[22] = m_XOffset + 337 - 256;
			m_X[23] = m_XOffset + 429 - 256;
			m_X[24] = m_XOffset + 361 - 256;
			m_X[25] = m_XOffset + 405 - 256;
			m_X[26] = m_XOffset + 373 - 256;
			m_X[27] = m_XOffset + 393 - 256;
			m_X[28] = m_XOffset + 347 - 256;
			m_X[29] = m_XOffset + 357 - 256;
			m_X[30] = m_XOffset + 367 - 256;
			m_X[31] = m_XOffset + 357 - 256;
			m_X[32] = m_XOffset + 419 - 256;
			m_X[33] = m_XOffset + 409 - 256;
			m_X[34] = m_XOffset + 399 - 256;
			m_X[35] = m_XOffset + 409 - 256;


			// The y values have no shift besides the offset, which is still 0 here.
			m_Y[ 0] = m_YOffset + 105;
			m_Y[ 1] = m_YOffset + 111;
			m_Y[ 2] = m_YOffset + 111;
			m_Y[ 3] = m_YOffset + 125;
			m_Y[ 4] = m_YOffset + 133;
			m_Y[ 5] = m_YOffset + 133;
			m_Y[ 6] = m_YOffset + 144;
			m_Y[ 7] = m_YOffset + 159;
			m_Y[ 8] = m_YOffset + 159;
			m_Y[ 9] = m_YOffset + 144;
			m_Y[10] = m_YOffset + 144;
			m_Y[11] = m_YOffset + 120;
			m_Y[12] = m_YOffset + 120;
			m_Y[13] = m_YOffset + 104;
			m_Y[14] = m_YOffset + 104;
			m_Y[15] = m_YOffset + 81;
			m_Y[16] = m_YOffset + 81;
			m_Y[17] = m_YOffset + 32;
			m_Y[18] = m_YOffset + 32;
			m_Y[19] = m_YOffset + 18;
			m_Y[20] = m_YOffset + 18;
			m_Y[21] = m_YOffset + 46;
			m_Y[22] = m_YOffset + 76;
			m_Y[23] = m_YOffset + 76;
			m_Y[24] = m_YOffset + 65;
			m_Y[25] = m_YOffset + 65;
			m_Y[26] = m_YOffset + 71;
			m_Y[27] = m_YOffset + 71;
			m_Y[28] = m_YOffset + 84;
			m_Y[29] = m_YOffset + 82;
			m_Y[30] = m_YOffset + 84;
			m_Y[31] = m_YOffset + 86;
			m_Y[32] = m_YOffset + 84;
			m_Y[33] = m_YOffset + 82;
			m_Y[34] = m_YOffset + 84;
			m_Y[35] = m_YOffset + 86;

			// Each triangle i joins points m_A[i], m_B[i] and m_C[i]. Every index must stay below
			// m_NPoints.
			m_NTriangles = 59;
			m_A = new int[m_NTriangles];
			m_B = new int[m_NTriangles];
			m_C = new int[m_NTriangles];
			
			m_A[ 0] = 0;
			m_A[ 1] = 0;
			m_A[ 2] = 0;
			m_A[ 3] = 0;
			m_A[ 4] = 1;
			m_A[ 5] = 1;
			m_A[ 6] = 1;
			m_A[ 7] = 1;
			m_A[ 8] = 1;
			m_A[ 9] = 1;
			m_A[10] = 1;
			m_A[11] = 2;
			m_A[12] = 2;
			m_A[13] = 2;
			m_A[14] = 2;
			m_A[15] = 2;
			m_A[16] = 3;
			m_A[17] = 4;
			m_A[18] = 4;
			m_A[19] = 4;
			m_A[20] = 4;
			m_A[21] = 4;
			m_A[22] = 5;
			m_A[23] = 5;
			m_A[24] = 5;
			m_A[25] = 5;
			m_A[26] = 6;
			m_A[27] = 11;
			m_A[28] = 12;
			m_A[29] = 13;
			m_A[30] = 13;
			m_A[31] = 13;
			m_A[32] = 14;
			m_A[33] = 14;
			m_A[34] = 14;
			m_A[35] = 15;
			m_A[36] = 16;
			m_A[37] = 17;
			m_A[38] = 17;
			m_A[39] = 17;
			m_A[40] = 18;
			m_A[41] = 18;
			m_A[42] = 18;
			m_A[43] = 19;
			m_A[44] = 21;
			m_A[45] = 21;
			m_A[46] = 21;
			m_A[47] = 22;
			m_A[48] = 22;
			m_A[49] = 22;
			m_A[50] = 23;
			m_A[51] = 23;
			m_A[52] = 23;
			m_A[53] = 26;
			m_A[54] = 27;
			m_A[55] = 28;
			m_A[56] = 29;
			m_A[57] = 32;
			m_A[58] = 33;

			m_B[ 0] = 1;    
			m_B[ 1] = 2;
			m_B[ 2] = 26;
			m_B[ 3] = 27;
			m_B[ 4] = 2;
			m_B[ 5] = 3;
			m_B[ 6] = 4;
			m_B[ 7] = 4;
			m_B[ 8] = 13;
			m_B[ 9] = 30;
			m_B[10] = 31;
			m_B[11] = 5;
			m_B[12] = 14;
			m_B[13] = 27;
			m_B[14] = 34;
			m_B[15] = 35;
			m_B[16] = 5;
			m_B[17] = 5;
			m_B[18] = 6;
			m_B[19] = 7;
			m_B[20] = 9;
			m_B[21] = 11;
			m_B[22] = 8;
			m_B[23] = 10;
			m_B[24] = 12;
			m_B[25] = 14;
			m_B[26] = 8;
			m_B[27] = 15;
			m_B[28] = 14;
			m_B[29] = 15;
			m_B[30] = 22;
			m_B[31] = 28;
			m_B[32] = 23;
			m_B[33] = 32;
			m_B[34] = 35;
			m_B[35] = 17;
			m_B[36] = 23;
			m_B[37] = 19;
			m_B[38] = 21;
			m_B[39] = 24;
			m_B[40] = 21;
			m_B[41] = 23;
			m_B[42] = 25;
			m_B[43] = 20;
			m_B[44] = 25;
			m_B[45] = 26;
			m_B[46] = 27;
			m_B[47] = 24;
			m_B[48] = 26;
			m_B[49] = 29;
			m_B[50] = 27;
			m_B[51] = 32;
			m_B[52] = 33;
			m_B[53] = 30;
			m_B[54] = 33;
			m_B[55] = 29;
			m_B[56] = 30;
			m_B[57] = 35;
			m_B[58] = 35;

			m_C[ 0] = 26;
			m_C[ 1] = 1;
			m_C[ 2] = 27;
			m_C[ 3] = 2;
			m_C[ 4] = 3;
			m_C[ 5] = 4;
			m_C[ 6] = 13;
			m_C[ 7] = 13;
			m_C[ 8] = 31;
			m_C[ 9] = 26;
			m_C[10] = 30;
			m_C[11] = 3;
			m_C[12] = 5;
			m_C[13] = 34;
			m_C[14] = 35;
			m_C[15] = 14;
			m_C[16] = 4;
			m_C[17] = 6;
			m_C[18] = 7;
			m_C[19] = 9;
			m_C[20] = 11;
			m_C[21] = 13;
			m_C[22] = 6;
			m_C[23] = 8;
			m_C[24] = 10;
			m_C[25] = 12;
			m_C[26] = 7;
			m_C[27] = 13;
			m_C[28] = 16;
			m_C[29] = 22;
			m_C[30] = 28;
			m_C[31] = 31;
			m_C[32] = 16;
			m_C[33] = 23;
			m_C[34] = 32;
			m_C[35] = 22;
			m_C[36] = 18;
			m_C[37] = 21;
			m_C[38] = 24;
			m_C[39] = 22;
			m_C[40] = 20;
			m_C[41] = 25;
			m_C[42] = 21;
			m_C[43] = 21;
			m_C[44] = 27;
			m_C[45] = 24;
			m_C[46] = 26;
			m_C[47] = 26;
			m_C[48] = 29;
			m_C[49] = 28;
			m_C[50] = 25;
			m_C[51] = 33;
			m_C[52] = 27;
			m_C[53] = 29;
			m_C[54] = 34;
			m_C[55] = 31;
			m_C[56] = 31;
			m_C[57] = 33;
			m_C[58] = 34;

			// Yellow is only the start colour; the Pen property can replace it.
			m_Pen = new Pen( Color.Yellow );
			m_UvMap = new float[m_NPoints,2];			
		}

		/// <summary>
		/// Draws straight onto the control surface, so a repaint wipes it out. The mouse move
		/// handler redraws the picture first to clear the old lines.
		/// </summary>
		public void Draw() 
		{
			for( int i = 0; i < m_NTriangles; i++ )
			{
				// Each corner index picks its x and y from the point arrays, so moving one point
				// changes every triangle that uses it.
				Point p1 = new Point( m_X[m_A[i]], m_Y[m_A[i]] );
				Point p2 = new Point( m_X[m_B[i]], m_Y[m_B[i]] );
				Point p3 = new Point( m_X[m_C[i]], m_Y[m_C[i]] );

				// Each triangle draws all three edges, so an edge shared by two triangles is drawn
				// twice.
				m_Graphics.DrawLine( m_Pen, p1, p2 );
				m_Graphics.DrawLine( m_Pen, p2, p3 );
				m_Graphics.DrawLine( m_Pen, p1, p3 );
			}									
		}

		/// <summary>
		/// Grabbing within 2 pixels of point 0 selects the whole mesh; any other point is moved
		/// alone. The lowest index wins when points overlap. This sets m_CurrentAction, which
		/// MoveXY reads, and clears it to -1 away from every point.
		/// </summary>
		public Cursor GetCursor(int mouseX, int mouseY)
		{
			int difX;
			int difY;

			// A point is hit when the mouse lies in the 5 by 5 square around it, e.g. mouse at
			// (129,107) grabs point 0 at (127,105).
			difX = Math.Abs(mouseX - X[0]);
			difY = Math.Abs(mouseY - Y[0]);
			if( difX <= 2 && difY <= 2 )
			{
				m_CurrentAction = 0;
				return Cursors.SizeAll;
			}

			for( int i = 1; i < m_NPoints; i++)
			{
				difX = Math.Abs(mouseX - X[i]);
				difY = Math.Abs(mouseY - Y[i]);
				if (difX <= 2 && difY <= 2)
				{
					m_CurrentAction = i;
					return Cursors.Hand;
				}
			}
			m_CurrentAction = -1;
			return Cursors.Default;
		}

		/// <summary>
		/// m_CurrentAction of -1 means no point is under the mouse, so nothing moves.
		/// </summary>
		public void MoveXY(int mouseX, int mouseY)
		{
			if (m_CurrentAction == 0)
			{
				// Moves the mesh so point 0 follows the mouse. Each point is then clamped into the
				// picture, so points pushed against an edge lose their spacing.
				int difX = mouseX - m_X[0];
				int difY = mouseY - m_Y[0];
				for ( int i = 0; i < m_NPoints; i++)
				{
					m_X[i] += difX;
					m_Y[i] += difY;
					if (m_X[i] < 0)
					{
						m_X[i] = 0;
					}
					if (m_Y[i] < 0)
					{
						m_Y[i] = 0;
					}
					// For a 256 wide picture, x 300 becomes 255 and x -4 becomes 0.
					if (m_X[i] >= m_Bitmap.Width )
					{
						m_X[i] = m_Bitmap.Width - 1;
					}
					if (m_Y[i] >= m_Bitmap.Height )
					{
						m_Y[i] = m_Bitmap.Height - 1;
					}
				}
			}
			else if (m_CurrentAction > 0)
			{
				// A single point is placed at the mouse with no clamping.
				m_X[m_CurrentAction] = mouseX;
				m_Y[m_CurrentAction] = mouseY;
			}
		}
		
		private void picture_MouseDown(object sender, MouseEventArgs e)
		{
			if(buttonShowMesh.Checked)
			{
				// Stays 1 while a button is held, and mouse moves then drag the selected point.
				m_MouseState = 1;
				// Draws the mesh over the current picture at press time, before any move.
				Draw();
			}			
		}

		private void picture_MouseMove(object sender, MouseEventArgs e)
		{
			if(buttonShowMesh.Checked)
			{
				if (m_MouseState == 1)
				{
					// Draw the image
					m_Graphics.DrawImage( m_Bitmap, new Point(0,0) );
					// The picture is painted first, then the point moves, then the lines are
					// drawn, so the lines from the last position are wiped out.
					MoveXY(e.X, e.Y);
					Draw();
				}
				else
				{
					// The cursor, and so the grabbed point, is only chosen while no button is
					// held, so a drag keeps the point picked at press time.
					Cursor.Current = GetCursor(e.X, e.Y);
				}
			}
		}

		private void picture_MouseUp(object sender, MouseEventArgs e)
		{
			if(buttonShowMesh.Checked)
			{
				// Ends the drag; the next move picks a point again through GetCursor.
				m_MouseState = 0;
			}			
		}

		private void buttonRgbControl_Click(object sender, EventArgs e)
		{
			if( m_Bitmap == null )
			{
				return;
			}

			// The dialog gets the live bitmap. Listeners hear of a change only when it closes with
			// OK.
			RgbControl form = new RgbControl( (Bitmap)m_Bitmap, this );
			DialogResult result = form.ShowDialog();
			// The dialog is disposed once its result has been read; the bitmap it changed is still
			// shown.
			form.Dispose();

			if( result == DialogResult.OK )
			{
				if( ImageChanged != null )
				{
					ImageChanged.Invoke( this, (Bitmap)m_Bitmap );
				}
			}
		}

		private void buttonImportImage_Click(object sender, EventArgs e)
		{
			ImportImage( BrowseAndCheckBitmap() );
		}

		/// <summary>
		/// The resize to the same size yields the bitmap that is shown and passed on; the one given,
		/// which may hold its file open, is disposed.
		/// </summary>
		private void ImportImage( Bitmap bitmap ) 
		{
			if( bitmap == null )
			{
				return;
			}

			Bitmap importedBitmap = bitmap;
			bitmap = FshUtil.ResizeBitmap( importedBitmap, importedBitmap.Width, importedBitmap.Height, System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor );
			importedBitmap.Dispose();
			// Repaints the control before the new picture is sized and shown.
			this.Refresh();

			if( bitmap == null ) 
			{
				return;
			}

			// The control and the box take the picture's size, so pixel positions in the box match
			// pixel positions in the bitmap.
			this.Width = bitmap.Width;
			// The extra 25 pixels leave room for the tool strip below the picture.
			this.Height = bitmap.Height + 25;
			picture.Width = bitmap.Width;
			picture.Height = bitmap.Height;

			// The picture size has just changed, so the drawing surface is created again for the
			// new size.
			m_Graphics.Dispose();
			m_Graphics = picture.CreateGraphics();

			// Kept so a rejecting ImageImport handler can restore it.
			Image previousImage = this.Picture;
			this.Picture = bitmap;

			if(ImageImport != null) 
			{
				// The handler can reject the image, and then the previous one is shown again.
				if(!ImageImport(this, bitmap))
				{
					this.Picture = previousImage;
				}
			}
		}

		private void buttonExportImage_Click(object sender, EventArgs e)
		{
			this.ExportImage();
		}

		private void ExportImage()
		{
			AskAndSaveBitmap( (Bitmap)this.Picture );
		}

		/// <summary>
		/// Returns true only when a file was written; a null bitmap, a cancelled dialog or an
		/// extension other than .bmp or .png give false.
		/// </summary>
		private bool AskAndSaveBitmap( Bitmap bitmap ) 
		{
			if( bitmap == null )
			{
				return false;
			}

			string extension;
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "bmp files (*.bmp)|*.bmp|png files (*.png)|*.png";
			saveFileDialog.InitialDirectory = m_CurrentFolder;
			// FilterIndex counts from 1, so 2 selects the png entry of the filter.
			saveFileDialog.FilterIndex = 2; // png
			saveFileDialog.Title = "Save picture as .bmp or .png";

			if(saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				saveFileDialog.Dispose();
				return false;
			}

			Cursor.Current = Cursors.WaitCursor;
			this.FindForm().Refresh();

			// The extension is lowered before comparing, so "pic.PNG" is saved as png too.
			extension = Path.GetExtension(saveFileDialog.FileName);
			// The save folder becomes the start folder of the next dialog.
			m_CurrentFolder = Path.GetDirectoryName(saveFileDialog.FileName);

			ImageFormat imageType;

			if(extension.ToLower() == ".bmp")
			{
				imageType = ImageFormat.Bmp;

				// Saving as .bmp replaces every pixel with alpha below 192 by the colour of pixel
				// (0,0). This changes the shown bitmap itself, not a copy.
				Color color = bitmap.GetPixel(0,0);
				for(int j = bitmap.Width - 1; j >= 0; j--)
				{
					for(int k = bitmap.Height - 1; k >= 0; k--)
					{
						if(bitmap.GetPixel(j,k).A < 192)
						{
							bitmap.SetPixel(j,k,color);
						}
					}
				}
			}
			else if(extension.ToLower() == ".png")
			{
				imageType = ImageFormat.Png;
			}
			else
			{
				saveFileDialog.Dispose();
				Cursor.Current = Cursors.Default;
				return false;
			}

			// The format follows the chosen extension, not the filter selected in the dialog.
			bitmap.Save(saveFileDialog.FileName, imageType);
			saveFileDialog.Dispose();

			Cursor.Current = Cursors.Default;
			return true;
		}

		/// <summary>
		/// Returns null when the dialog is cancelled; otherwise a bitmap read from the chosen file.
		/// </summary>
		private Bitmap BrowseAndCheckBitmap() 
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.CheckFileExists = true;
			openFileDialog.Multiselect = false;
			openFileDialog.InitialDirectory = m_CurrentFolder;
			// Makes the dialog put back the process working folder after it closes; the chosen
			// folder is stored in m_CurrentFolder.
			openFileDialog.RestoreDirectory = true;
			openFileDialog.Filter = "Image Files (*.bmp;*.png;*.jpg)|*.bmp;*.png;*.jpg";
			openFileDialog.FilterIndex = 1;
			openFileDialog.Title = "Open Image File";

			if(openFileDialog.ShowDialog() != DialogResult.OK)
			{
				openFileDialog.Dispose();
				return null;
			}

			string filename = openFileDialog.FileName;
			m_CurrentFolder = System.IO.Path.GetDirectoryName(filename);
			openFileDialog.Dispose();

			Bitmap bmp = new Bitmap(filename);

			if(bmp == null)
			{
				return null;
			}

			// The wait cursor is shown only while the form repaints.
			Cursor.Current = Cursors.WaitCursor;
			this.FindForm().Refresh();
			Cursor.Current = Cursors.Default;
			return bmp;
		}

		private void buttonImportFsh_Click(object sender, EventArgs e)
		{
			// BrowseFsh returns null when the dialog is cancelled, and then nothing is imported.
			Fsh fsh = this.BrowseFsh();

			if(fsh == null)
			{
				return;
			}

			// Only the first image in the archive is imported.
			this.ImportImage(fsh.GetBitmap(0));
		}

		/// <summary>
		/// Returns null on cancel; otherwise an Fsh built from the chosen file, after the control
		/// has repainted.
		/// </summary>
		private Fsh BrowseFsh()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.CheckFileExists = true;
			openFileDialog.Multiselect = false;
			openFileDialog.InitialDirectory = m_CurrentFolder;
			openFileDialog.Filter = "fsh files (*.fsh)|*.fsh";
			openFileDialog.FilterIndex = 1;
			openFileDialog.Title = "Open fsh file";

			if(openFileDialog.ShowDialog() != DialogResult.OK)
			{
				openFileDialog.Dispose();
				return null;
			}

			string filename = openFileDialog.FileName;
			m_CurrentFolder = System.IO.Path.GetDirectoryName(filename);
			openFileDialog.Dispose();

			this.Refresh();
			return new Fsh(filename);
		} 

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewerMesh));
			this.picture = new System.Windows.Forms.PictureBox();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonImportImage = new System.Windows.Forms.ToolStripButton();
			this.buttonExportImage = new System.Windows.Forms.ToolStripButton();
			this.buttonImportFsh = new System.Windows.Forms.ToolStripButton();
			this.buttonExportFsh = new System.Windows.Forms.ToolStripButton();
			this.buttonShowMesh = new System.Windows.Forms.ToolStripButton();
			this.buttonRgbControl = new System.Windows.Forms.ToolStripButton();
			this.buttonPlus = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// picture
			// 
			this.picture.BackColor = System.Drawing.SystemColors.Control;
			this.picture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.picture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picture.Dock = System.Windows.Forms.DockStyle.Top;
			this.picture.Location = new System.Drawing.Point(0, 0);
			this.picture.Name = "picture";
			this.picture.Size = new System.Drawing.Size(505, 227);
			this.picture.TabIndex = 1;
			this.picture.TabStop = false;
			this.picture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picture_MouseMove);
			this.picture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picture_MouseDown);
			this.picture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picture_MouseUp);
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonImportImage,
            this.buttonExportImage,
            this.buttonImportFsh,
            this.buttonExportFsh,
            this.buttonShowMesh,
            this.buttonRgbControl,
            this.buttonPlus});
			this.toolStrip.Location = new System.Drawing.Point(0, 227);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(505, 25);
			this.toolStrip.TabIndex = 3;
			this.toolStrip.Text = "toolStrip1";
			// 
			// buttonImportImage
			// 
			this.buttonImportImage.AutoSize = false;
			this.buttonImportImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonImportImage.Image = ((System.Drawing.Image)(resources.GetObject("buttonImportImage.Image")));
			this.buttonImportImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonImportImage.Name = "buttonImportImage";
			this.buttonImportImage.Size = new System.Drawing.Size(20, 22);
			this.buttonImportImage.Text = "Import Image";
			this.buttonImportImage.Click += new System.EventHandler(this.buttonImportImage_Click);
			// 
			// buttonExportImage
			// 
			this.buttonExportImage.AutoSize = false;
			this.buttonExportImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonExportImage.Image = ((System.Drawing.Image)(resources.GetObject("buttonExportImage.Image")));
			this.buttonExportImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonExportImage.Name = "buttonExportImage";
			this.buttonExportImage.Size = new System.Drawing.Size(20, 22);
			this.buttonExportImage.Text = "Export Image";
			this.buttonExportImage.Click += new System.EventHandler(this.buttonExportImage_Click);
			// 
			// buttonImportFsh
			// 
			this.buttonImportFsh.AutoSize = false;
			this.buttonImportFsh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonImportFsh.Image = ((System.Drawing.Image)(resources.GetObject("buttonImportFsh.Image")));
			this.buttonImportFsh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonImportFsh.Name = "buttonImportFsh";
			this.buttonImportFsh.Size = new System.Drawing.Size(20, 22);
			this.buttonImportFsh.Text = "Import from Fsh";
			this.buttonImportFsh.Click += new System.EventHandler(this.buttonImportFsh_Click);
			// 
			// buttonExportFsh
			// 
			this.buttonExportFsh.AutoSize = false;
			this.buttonExportFsh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonExportFsh.Image = ((System.Drawing.Image)(resources.GetObject("buttonExportFsh.Image")));
			this.buttonExportFsh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonExportFsh.Name = "buttonExportFsh";
			this.buttonExportFsh.Size = new System.Drawing.Size(20, 22);
			this.buttonExportFsh.Text = "Export as Fsh";
			// 
			// buttonShowMesh
			// 
			this.buttonShowMesh.CheckOnClick = true;
			this.buttonShowMesh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonShowMesh.Image = ((System.Drawing.Image)(resources.GetObject("buttonShowMesh.Image")));
			this.buttonShowMesh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonShowMesh.Name = "buttonShowMesh";
			this.buttonShowMesh.Size = new System.Drawing.Size(23, 22);
			this.buttonShowMesh.Text = "Edit Mesh";
			this.buttonShowMesh.Click += new System.EventHandler(this.buttonShowMesh_Click);
			// 
			// buttonRgbControl
			// 
			this.buttonRgbControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonRgbControl.Image = ((System.Drawing.Image)(resources.GetObject("buttonRgbControl.Image")));
			this.buttonRgbControl.ImageTransparentColor = System.Drawing.Color.Silver;
			this.buttonRgbControl.Name = "buttonRgbControl";
			this.buttonRgbControl.Size = new System.Drawing.Size(23, 22);
			this.buttonRgbControl.Text = "RGB";
			this.buttonRgbControl.Click += new System.EventHandler(this.buttonRgbControl_Click);
			// 
			// buttonPlus
			// 
			this.buttonPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonPlus.Image = ((System.Drawing.Image)(resources.GetObject("buttonPlus.Image")));
			this.buttonPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonPlus.Name = "buttonPlus";
			this.buttonPlus.Size = new System.Drawing.Size(23, 22);
			this.buttonPlus.Text = "Bigger Mesh";
			this.buttonPlus.Visible = false;
			// 
			// ViewerMesh
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.picture);
			this.Name = "ViewerMesh";
			this.Size = new System.Drawing.Size(505, 252);
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// These buttons are public, so host code can enable, hide or hook them; the Picture setter
		/// switches both export buttons.
		/// </summary>
		public System.Windows.Forms.ToolStripButton buttonImportImage;
		public System.Windows.Forms.ToolStripButton buttonExportImage;
		public System.Windows.Forms.ToolStripButton buttonImportFsh;
		public System.Windows.Forms.ToolStripButton buttonExportFsh;
		#endregion

		/// <summary>
		/// Its BackgroundImage holds the picture, while its Image is what buttonShowMesh_Click
		/// clears when the mesh is hidden.
		/// </summary>
		public PictureBox picture;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton buttonPlus;
		public ToolStripButton buttonShowMesh;
		public ToolStripButton buttonRgbControl;

		/// <summary>
		/// Spans from point 22 across to point 23 and down to the y of point 14. With zero offsets
		/// this gives x 81, y 76, width 92 and height 28.
		/// </summary>
		public Rectangle GetInsideRectangle()
		{
			return new Rectangle(m_X[22], m_Y[22], m_X[23] - m_X[22], m_Y[14] - m_Y[22]);
		}

		private void buttonShowMesh_Click(object sender, EventArgs e)
		{	
			// The mesh cannot be shown with no picture, so the button is switched off again.
			if( m_Bitmap == null)
			{
				buttonShowMesh.Checked = false;
			}

			if( buttonShowMesh.Checked)
			{
				// The mesh is drawn once over the picture; later drags redraw it through
				// picture_MouseMove.
				this.Draw();	
			}
			else
			{
				// Only the foreground image is cleared; the background picture stays.
				picture.Image = null;
			}
		}
	}
}
