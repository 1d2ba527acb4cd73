using System;
using System.Linq;
using HoneyCheckers.EVENTARGS;

namespace HoneyCheckers.LOGIC
{
    /// <summary>
    /// Class that controls two players.
    /// </summary>
    [Serializable()]
    class Players
    {
        Player _player1;
        Player _player2;
        Player _actualPlayer;

        public Players() //Initialisation of two players 
        {
            // The first argument and the third are passed as given; only the figure type tells the
            // two players apart here.
            _player1 = new Player(1, Common.WHITE,false, Common.PLAYER1); //figure type 2 is a white one.
            _player2 = new Player(1, Common.BLACK,false, Common.PLAYER2); //figure type 1 is a black one
            newGame();
        }

        public Player player1
        {
            get
            {
                return _player1;
            }
        }
        public Player player2
        {
            get
            {
                return _player2;
            }
        }
        public Player actualPlayer
        {
            get
            {
                return _actualPlayer;
            }
            set
            {
                _actualPlayer = value;
            }
        }
        //Event
        [field: NonSerialized]
        public event EventHandler<playerEventArgs> playerChange;

        //Method used to set the first player.
        public void newGame()
        {
            // With the setup above player1 holds type 2, so the white player always moves first.
            if (player1.figureType == Common.WHITE) //if white one is first
            {
                actualPlayer = player1; //white player can move in the first round
            }
            else actualPlayer = player2; //otherwise black player can move
            if (playerChange != null) playerChange(this, new playerEventArgs(actualPlayer));
        }
        //Method used to change players
        public void switchActualPlayer()
        {
            actualPlayer = nextPlayer(actualPlayer);
            if (playerChange != null) playerChange(this, new playerEventArgs(actualPlayer));
        }
        //Method that return the next player.
        public Player nextPlayer(Player plays)
        {
            // Compares by reference; any Player other than player1, including null, yields
            // player1.
            if (plays == player1)
                return player2;
            else return player1;
        }
        //Method used in assuming players. Searches the type of the player.
        public void getThisPlayer(Moves m, Board b)
        {
            // Requires at least one move; an empty list throws. The owner is read from the piece
            // on the first move's start field.
            byte player = b.gameBoard[m.movesList.ElementAt(0).from[0], m.movesList.ElementAt(0).from[1]].fieldType;

            //0-blank field, mod 2 -difference between black and white one
            if (player != Common.EMPTY && (player % 2) == (player1.figureType % 2))
                actualPlayer = player1;
            else actualPlayer = player2;
        }
        /// <summary>
        /// Same lookup as getThisPlayer but returns the player instead of setting it; an empty
        /// start field falls back to player2.
        /// </summary>
        public Player getPlayer(Moves m, Board b)
        {
            byte player = b.gameBoard[m.movesList.ElementAt(0).from[0], m.movesList.ElementAt(0).from[1]].fieldType;

            if (player != Common.EMPTY) //0-blank field
            {
                if ((player % 2) == (player1.figureType % 2))
                     return player1;
                else return player2;
            }
            return player2;
        }

        /// <summary>
        /// Re-raises the current player so the window can redraw after a load.
        /// </summary>
        public void updatePlayers()
        {
            if (playerChange != null) playerChange(this, new playerEventArgs(actualPlayer));
        }
    }
}
