/*
 * Describes one step from a from cell to a to cell as two-element coordinate arrays, with
 * follow-up steps in next, an optional killedRock array and a figure byte. Equal compares
 * coordinates exactly, EqualReverse matches a step going the opposite way, and reverseMove swaps
 * the endpoints in place. moveCopy makes new coordinate arrays but shares the next list.
 */
using System;
using System.Collections.Generic;

namespace HoneyCheckers.LOGIC
{
    [Serializable()]
    class Move
    {
        /// <summary>
        /// Stays null until assigned, because no constructor sets it.
        /// </summary>
        private byte[] _killedRock;
        private int[] _from=new int[2];
        private int[] _to=new int[2];
        private List<Move> _next = new List<Move>();
        private byte _figure = Common.EMPTY;

        public Move(int fx, int fy, int tx, int ty)
        {
            from[0] = fx;
            from[1] = fy;
            to[0] = tx;
            to[1] = ty;
        }
        
        /// <summary>
        /// Leaves from and to at {0, 0}.
        /// </summary>
        public Move()
        {

        }

        /// <summary>
        /// wspolrzedne poczatkowe
        /// </summary>
        public int[] from
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        /// wspolrzedne docelowe
        /// </summary>
        public int[] to
        {
            get { return _to; }
            set { _to = value; }
        }

        /// <summary>
        /// nastepny rozkaz ruchu
        /// </summary>
        public List<Move> next
        {
            get { return _next; }
            set { _next = value; }
        }

        internal byte[] killedRock
        {
            get { return _killedRock; }
            set { _killedRock = value; }
        }

        /// <summary>
        /// wartose ustawiana dla awansu damki
        /// </summary>
        public byte figure
        {
            get { return _figure; }
            set { _figure = value; }
        }

        /// <summary>
        /// sprawdza czy ruchy sa rowne
        /// </summary>        
        public bool Equal(Move obj)
        {
            // Example: (1,2)->(3,4) is Equal to another (1,2)->(3,4), and EqualReverse matches it
            // with (3,4)->(1,2).
            for (int i = 0; i < 2; i++)
            {
                if (obj.from[i] != from[i] || obj.to[i] != to[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// sprawdza czy to ruch odwrotny
        /// </summary>        
        public bool EqualReverse(Move obj)
        {
            for (int i = 0; i < 2; i++)
            {
                if (obj.from[i] != to[i] || obj.to[i] != from[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// kopiuje rozkaz ruchow
        /// </summary>
        public Move moveCopy()
        {
            Move res = new Move(from[0], from[1], to[0], to[1]);
            // The next list is shared, not copied: adding a step to res.next also adds it to this
            // move.
            res.next = next;
            return res;
        }

        public void reverseMove()
        {
            // Only the references are swapped.
            int[] temp = from;
            // Any other holder of the old from array still sees that same array, which is now
            // exposed as to.
            from = to;
            to = temp;
        }

        public override string ToString()
        {
            // For example 1,2:3,4 for a step from (1,2) to (3,4).
            return string.Format("{0},{1}:{2},{3}",from[0],from[1],to[0],to[1]);
        }

    }
}
