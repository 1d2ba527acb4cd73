using System.Drawing;

namespace HoneyCheckers.Properties
{
    /// <summary>
    /// The piece images, embedded from Resources\*.png. The original art is missing: each file is
    /// a blank placeholder of one flat colour (black pawn dark grey, white pawn white, black queen
    /// dark red, white queen gold).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap blackPawn
        {
            get { return image("blackPawn"); }
        }

        internal static Bitmap whitePawn
        {
            get { return image("whitePawn"); }
        }

        internal static Bitmap blackQueen
        {
            get { return image("blackQueen"); }
        }

        internal static Bitmap whiteQueen
        {
            get { return image("whiteQueen"); }
        }

        private static Bitmap image(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("HoneyCheckers.Resources." + name + ".png"));
        }
    }
}
