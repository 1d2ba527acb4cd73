/*
 * Carries the Player that Players reports through its playerChange event when a game starts, the
 * turn switches or players are refreshed.
 */
using System;
using HoneyCheckers.LOGIC;

namespace HoneyCheckers.EVENTARGS
{
    class playerEventArgs: EventArgs
    {
        Player _currentPlayer;

        public playerEventArgs(Player playerChange)
        {
            currentPlayer = playerChange;

        }
        //Property
        public Player currentPlayer
        {
            get
            {
                return _currentPlayer;
            }
            set
            {
                _currentPlayer = value;
            }
        }

    }
}
