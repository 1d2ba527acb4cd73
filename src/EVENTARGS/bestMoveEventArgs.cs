using System;
using HoneyCheckers.LOGIC;

namespace HoneyCheckers.EVENTARGS
{
    /// <summary>
    /// Carries the move the negamax search found best for the player to move.
    /// </summary>
    class bestMoveEventArgs : EventArgs
    {
        Moves _bestMove;

        public bestMoveEventArgs(Moves best)
        {
            bestMove = best;
        }

        internal Moves bestMove
        {
            get { return _bestMove; }
            set { _bestMove = value; }
        }
    }
}
