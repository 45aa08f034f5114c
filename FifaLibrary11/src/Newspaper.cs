/*
 * Reads newspaper images from one gui big file, choosing the image by country and by size, wide or
 * small. Each size has its own country-to-index table, and both getters pass the chosen index to
 * FifaEnvironment.GetBmpFromGui.
 */
using System.Drawing;

namespace FifaLibrary11
{
    public class Newspaper
    {
        public enum ENewspaperCountry { England, Geramny, Spain, France, Italy, Other };
                      
        private static string GetNewspaperBigFileName()
        {
            return "data/gui/career/304_news.big";
        }

        private static int GetWideNewspaperPictureIndex(ENewspaperCountry newspaperCountry)
        {
            // Values outside the enum fall to default, which for wide images gives the same index
            // as Other.
            switch (newspaperCountry)
            {
                case ENewspaperCountry.England: return 18;
                case ENewspaperCountry.Geramny: return 1;
                case ENewspaperCountry.France: return 3;
                case ENewspaperCountry.Spain: return 2;
                case ENewspaperCountry.Italy: return 13;
                case ENewspaperCountry.Other: return 5;
                default : return 5;
            }
        }
        private static int GetSmallNewspaperPictureIndex(ENewspaperCountry newspaperCountry)
        {
            // Here default gives 15 while Other gives 12, so an out-of-range value gets a
            // different image than Other.
            switch (newspaperCountry)
            {
                case ENewspaperCountry.Italy: return 6;
                case ENewspaperCountry.England: return 8;
                case ENewspaperCountry.Geramny: return 9;
                case ENewspaperCountry.Spain: return 10;
                case ENewspaperCountry.France: return 11;
                case ENewspaperCountry.Other: return 12;
                default : return 15;
            }
        }

        public static Bitmap GetWideNewspaper(ENewspaperCountry newspaperCountry)
        {
            int index = GetWideNewspaperPictureIndex(newspaperCountry);
            // Wide and small images are in the same file; only the index differs.
            return FifaEnvironment.GetBmpFromGui(Newspaper.GetNewspaperBigFileName(), index);
        }

        public static Bitmap GetSmallNewspaper(ENewspaperCountry newspaperCountry)
        {
            int index = GetSmallNewspaperPictureIndex(newspaperCountry);
            return FifaEnvironment.GetBmpFromGui(Newspaper.GetNewspaperBigFileName(), index);
        }
    }
}
