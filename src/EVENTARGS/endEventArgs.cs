/*
 * Carries a winner value as a byte, set by the constructor and readable or replaceable through the
 * winner property.
 */
using System;

namespace HoneyCheckers.EVENTARGS
{
    class endEventArgs: EventArgs
    {
        byte _winner;

        public endEventArgs(byte player)
        {
            winner = player;
        }
        public byte winner
        {
            get
            {
                return _winner;
            }
            set
            {
                _winner = value;
            }
        }

    }
}
