using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HoneyCheckers.LOGIC
{
    /// <summary>
    /// Object that store a badge of singular moves allowed 
    /// in one round.
    /// </summary>
    /// 
    [Serializable()]
    class Moves
    {
        List<Move> _movesList = new List<Move>();

        /// <summary>
        /// Score for this move sequence; nothing here sets it beyond 0.
        /// </summary>
        int _rating = 0;
        //Property
        internal List<Move> movesList
        {
            get
            {
                return _movesList;
            }
        }
        public int rating
        {
            get
            {
                return _rating;
            }
            set
            {
                _rating = value;
            }
        }
        //Method used to ass a move to a list
        public Move addMove(Move obj)
        {
            movesList.Add(obj);
            return obj;
        }
        /// <summary>
        /// function used to check if at least one
        /// single moves exists, primary
        /// used for all permitted action search
        /// </summary>
        public bool moveExists(Move obj)
        {     
            // Returns true on the first stored move that matches obj in either direction.
            foreach (Move move in movesList)
            {
                if (move.Equal(obj))
                    return true;
                if (move.EqualReverse(obj))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// return equals or not for two Moves
        /// </summary>
        public bool equals(Moves obj)
        {
            // Both lists must be as long and every pair equal; an empty obj gives false.
            bool same = false;
            if (obj == null)
                return false;
            else if (this.movesList.Count != obj.movesList.Count)
                return false;
            else
            {
                for (int i = 0; i < obj.movesList.Count; i++)
                {
                    if (this.movesList[i].Equal(obj.movesList[i]))
                        same = true;
                    else return false;
                }
                return same;
            }
        }
        /// <summary>
        /// return equals or not for reverse order
        /// of Moves, in chain attack its important
        /// USE IT ONLY FOR POINTER MOVES
        /// </summary>
        public bool equalsReverse(Moves obj)
        {
            if (obj == null)
                return false;
            else if (this.movesList.Count != obj.movesList.Count)
                return false;
            else
            {
                // Each step must be the reverse of obj's step at the mirrored place, so the whole
                // chain is walked back; an empty obj gives false.
                bool same = false;
                for (int i = 0; i < this.movesList.Count; i++)
                {
                    if (this.movesList[i].EqualReverse(obj.movesList[obj.movesList.Count - 1 - i]))
                        same = true;
                    else return false;
                }
                return same;
            }
        }

        /// <summary>
        /// Shallow copy: the new list holds the same Move objects, so reversing one also changes
        /// the other.
        /// </summary>
        public Moves movesCopy()
        {
            Moves temp = new Moves();
            foreach (Move m in this.movesList)
            {
                temp.addMove(m);
            }
            return temp;
        }

        public void reverseMoves()
        {
            // Each move is flipped first and then the list order is reversed, so the chain runs
            // from the last target back to the first start.
            foreach(Move m in movesList)
            {
                m.reverseMove();
            }
            movesList.Reverse();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Column index plus 65 gives a letter from 'A' up, followed by the row number.
            sb.Append((char)(movesList.ElementAt<Move>(0).from[1] + 65));
            sb.Append(movesList.ElementAt<Move>(0).from[0].ToString() + " -> ");
            // Shows at most four starting cells; any further steps are reduced to one " ... "
            // before the final target.
            for (int i = 1; i < movesList.Count; i++)
            {
                if (i < 4)
                {
                    sb.Append((char)(movesList.ElementAt<Move>(i).from[1] + 65));
                    sb.Append(movesList.ElementAt<Move>(i).from[0].ToString() + " -> ");
                }
                else if(i == 4)
                    sb.Append(" ... ");
            }
            sb.Append((char)(movesList.Last<Move>().to[1] + 65));
            sb.Append(movesList.Last<Move>().to[0].ToString() + ".");
            return sb.ToString();
        }
    }
}
