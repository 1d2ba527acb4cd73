/*
 * Draws one hexagonal board cell and turns mouse clicks on it into events. The constructor builds
 * a six-vertex path that serves both painting and hit testing. A left click inside raises the
 * selected counter and fires hexagonClicked with the cell's position; a right click lowers it and
 * fires with the flag true. Paint layers an optional highlight, the piece image for figureType and
 * the red counter.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using HoneyCheckers.EVENTARGS;
using HoneyCheckers.LOGIC;
using HoneyCheckers.Properties;

namespace HoneyCheckers.GUI
{
    class Hexagon
    {
        private           byte           _figureType = Common.EMPTY;
        /// <summary>
        /// Count of left clicks minus right clicks on this cell; right clicks only lower it while
        /// positive, so clicks never take it below zero.
        /// </summary>
        public            int            selected    = 0;
        /// <summary>
        /// Grid coordinates of the cell, set from outside; they are passed unchanged in every
        /// hexagonClicked event.
        /// </summary>
        public            int[]          position    = new int[2];
        private  readonly Pen            inactivePen = new Pen(Color.Transparent);
        private           Pen            activePen   = new Pen(Color.Red,3);
        public const      float          rHexa       = 26;
        public const      int            offsetX     = 30;
        public const      int            offsetY     = 104;
        private           GraphicsPath   path;
        /// <summary>
        /// Indexed by figureType - 1, so the order follows Common: BLACK 1 to index 0, WHITE 2 to
        /// 1, BKING 3 to 2, WKING 4 to 3.
        /// </summary>
        private           Image[]        figureImages = new Image[]
                                         {
                                             Resources.blackPawn,
                                             Resources.whitePawn,
                                             Resources.blackQueen,
                                             Resources.whiteQueen
                                         };
        private           float          _x;
        private           float          _y;
        private           Brush          helpBrush = new SolidBrush(Color.FromArgb(128, Color.Honeydew));
        private           Pen            helpPen = new Pen(new SolidBrush(Color.FromArgb(128, Color.Honeydew)), 5);
        private           bool           _help = false;

        
        public Hexagon(float x0, float y0)
        {       

            path = new GraphicsPath();
            PointF[] vertices = new PointF[6];
            for (int i = 0; i < 6; i++)
            {
                // Vertex i lies at i * 60 degrees from straight down on screen, so i = 0 gives
                // (x0, y0 + 26) and the hexagon points up and down; after the loop x and y keep
                // the last vertex (i = 5), about (x0 - 22.5, y0 + 13), which Paint uses as its
                // anchor.
                x = x0 + rHexa * (float)Math.Sin(i * Math.PI / 3);
                y = y0 + rHexa * (float)Math.Cos(i * Math.PI / 3);
                vertices[i] = new PointF(x, y);
                selected = 0;
            }
            path.AddPolygon(vertices);
        }

        /// <summary>
        /// Typ figury na hexagonie (EMPTY, BLACK, WHITE, BKING, WKING)
        /// </summary>
        public byte figureType
        {
            get { return _figureType; }
            set { _figureType = value; }
        }
       
        /// <summary>
        /// szerokosc i wysokosc hexagona
        /// </summary>
        public static float width
        {
            // Returns 26 * sin 60 degrees, about 22.5: the horizontal distance from the centre to
            // a side vertex.
            get { return rHexa * (float)Math.Sin(Math.PI / 3); }
        }

        public static float rowhei
        {
            // 2r - r cos 60 degrees = 52 - 13 = 39, the vertical step between centres of
            // neighbouring rows of these point-up hexagons.
            get { return 2 * rHexa - rHexa * (float)Math.Cos(Math.PI / 3); }
        }

        public float x
        {
            get { return _x; }
            set { _x = value; }
        }

        public float y
        {
            get { return _y; }
            set { _y = value; }
        }

        public bool help
        {
            get { return _help; }
            set { _help = value; }
        }

        public event EventHandler<hitEventArgs> hexagonClicked;

        public void hexagonClick(Point p,MouseButtons b) // wszyscy reaguja
        {
            if (path.IsVisible(p) && b==MouseButtons.Left)
            {
                selected++;
                if (hexagonClicked != null)
                    hexagonClicked(this, new hitEventArgs(position[0], position[1], false));
            }
            if(path.IsVisible(p) && b==MouseButtons.Right)
            {
                // At zero a right click does nothing and raises no event.
                if (selected > 0)
                {
                    selected--;
                    if (hexagonClicked != null)
                        hexagonClicked(this, new hitEventArgs(position[0], position[1],true));
                }
            }
            
                

        }

        /// <summary>
        /// Wlasna sciezka paint - ustawienie pozycji i typu figury jest dostepne
        /// </summary>
        public void Paint(Graphics g)
        { 
            if (help)
            {
                // The highlight uses alpha 128, so the cell stays visible underneath it.
                g.FillPath(helpBrush, path);
                g.DrawPath(helpPen, path);
            }

            if (figureType != Common.EMPTY)      
            {
                // The image is drawn at 30x30 with its top-left at (x + 7, y - 30) from the anchor
                // vertex; figureType must be 1 to 4 here.
                g.DrawImage(figureImages[figureType-1], x + 7, y - 30, 30, 30);
            }
            
            if (selected > 0)
            {
                // A new Font is created on every paint of a selected field and disposed after it.
                using (Font font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point))
                    g.DrawString(selected.ToString(), font, Brushes.Red, new PointF(x, y - 24));
                // A selected cell gets a 3-pixel red outline; otherwise the transparent pen leaves
                // no visible border.
                g.DrawPath(activePen, path);
            }
            else
                g.DrawPath(inactivePen, path);

        }

        public void PaintHelp(Graphics g)
        {
            // Solid fill that ignores the help flag and draws neither piece nor counter.
            g.FillPath(Brushes.Tomato, path);
        }

        public bool wasClicked(Point p)
        {
            // Hit test only; unlike hexagonClick it changes no state and raises no event.
            return path.IsVisible(p);
        }

    }
}
