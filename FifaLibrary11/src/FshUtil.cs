using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace FifaLibrary11
{
    public class FshUtil
    {
        public static Bitmap ResizeBitmap(Bitmap bitmap, int width, int height, InterpolationMode interpolationMode)
        {
            Bitmap resized = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(resized))
            {
                g.InterpolationMode = interpolationMode;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.DrawImage(bitmap, new Rectangle(0, 0, width, height));
            }
            return resized;
        }

        /// <summary>
        /// The per-pixel product of the two pictures' colours, with the texture's alpha; the shadow
        /// is scaled to the texture's size.
        /// </summary>
        public static Bitmap MultiplyBitmap(Bitmap texture, Bitmap shadow)
        {
            int width = texture.Width;
            int height = texture.Height;
            Bitmap scaled = ResizeBitmap(shadow, width, height, InterpolationMode.HighQualityBicubic);
            byte[] t = FshImage.GetBgra(texture);
            byte[] s = FshImage.GetBgra(scaled);
            scaled.Dispose();
            for (int q = 0; q < t.Length; q += 4)
                for (int c = 0; c < 3; c++)
                    t[q + c] = (byte)(t[q + c] * s[q + c] / 255);
            return FshImage.MakeBitmap(width, height, t);
        }
    }
}
