using System;

namespace HoneyCheckers.EVENTARGS
{
    /// <summary>
    /// Carries the board position of a clicked field and whether the click took a selection back.
    /// </summary>
    class hitEventArgs : EventArgs
    {
        int _x;
        int _y;
        bool _rightClick;

        public hitEventArgs(int row, int column, bool right)
        {
            x = row;
            y = column;
            rightClick = right;
        }

        public int x
        {
            get { return _x; }
            set { _x = value; }
        }

        public int y
        {
            get { return _y; }
            set { _y = value; }
        }

        public bool rightClick
        {
            get { return _rightClick; }
            set { _rightClick = value; }
        }
    }
}
