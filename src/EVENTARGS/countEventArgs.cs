/*
 * Event data holding two byte values labelled black and white; the constructor stores them through
 * the public setters, and handlers can still change either value afterwards.
 */
using System;

namespace HoneyCheckers.EVENTARGS
{
    class countEventArgs : EventArgs
    {
        private byte _black;
        private byte _white;

        public countEventArgs(byte bl, byte wh)
        {
            black = bl;
            white = wh;
        }

        public byte black
        {
            get { return _black; }
            set { _black = value; }
        }

        public byte white
        {
            get { return _white; }
            set { _white = value; }
        }
    }
}
