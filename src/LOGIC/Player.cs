/*
 * Holds one side's settings: its intelligence, the figure type it moves, whether the computer
 * plays it, its name, and its previous move. Negamax compares intelligence with the search depth,
 * plays randomly when it is zero, and at the top of the search drops candidate moves that reverse
 * lastMove.
 */
using System;

namespace HoneyCheckers.LOGIC
{
    [Serializable]
    public class Player
    {
        // Variables --------------------------------

            private int _intelligence;
            private byte _figureType;
            /// <summary>
            /// Stored as given by the constructor; nothing in this class ties it to intelligence.
            /// </summary>
            private bool _cpuPlays;

            private string _playerName;

            // Store player's last move
            [NonSerialized]
            private Moves _lastMove;
        // ------------------------------------------
        

        // Contstructor
        public Player(int intel, byte type, bool cpu, String name)
        {
            _intelligence = intel;
            _figureType   = type; 
            _cpuPlays     = cpu;       

            _playerName   = name; 
        }

        // Properties -----------------------------------
        public int intelligence { 
            get {
                return _intelligence;
            }
            set {
                _intelligence = value;
            }
        }

        public byte figureType {
            get {
                return _figureType;
            }
            set {
                _figureType = value;
            }
        }

        public bool cpuPlays {
            get {
                return _cpuPlays;
            }
            set {
                _cpuPlays = value;
            }
        }

        // Player name
        public string playerName {
            get {
                return _playerName;
            }
            set {
                _playerName = value;
            }
        }

        /// <summary>
        /// The backing field is marked NonSerialized, so it is not written with the rest of the
        /// player and holds its default after deserialization. Negamax reads it only when the
        /// search starts at the player's own intelligence depth.
        /// </summary>
        internal Moves lastMove {
            get {
                return _lastMove;
            }
            set {
                _lastMove = value;
            }
        }
        // -------------------------------------------------
    }
}
