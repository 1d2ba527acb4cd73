/*
 * Event data wrapping a list of Moves objects; the list reference is stored as given, so the
 * raiser and every handler work on the same list.
 */
using HoneyCheckers.LOGIC;
using System;
using System.Collections.Generic;

namespace HoneyCheckers.EVENTARGS
{
    class movesEventArgs:EventArgs
    {
        List<Moves> _possibleMoves;

        public movesEventArgs(List<Moves> lm)
        {
            possibleMoves = lm;
        }

        internal List<Moves> possibleMoves
        {
            get { return _possibleMoves; }
            set { _possibleMoves = value; }
        }
    }
}
