using System;

namespace HoneyCheckers.LOGIC
{
    /// <summary>
    /// Board cell: its coordinates and the Common field code it holds.
    /// </summary>
    [Serializable()]
    class GameField
    {
        /// <summary>
        /// Wsp xy pola
        /// </summary>
        private int[] _axis = new int[2];
        /// <summary>
        /// typ pola (Stan pionka)
        /// </summary>
        private byte _fieldType;
           
        
        public GameField(int x,int y,byte type)
        {
            setFieldAxis(x, y);
            fieldType = type;
        }

        /// <summary>
        /// The setter replaces the array; setFieldAxis writes into the current one, so anyone
        /// holding the old array sees those writes.
        /// </summary>
        public int[] axis
        {
            get{ return _axis;}
            set{ _axis = value;}
        }

        public byte fieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        /// <summary>
        /// ustawia pozycje pola
        /// </summary>
        public int[] setFieldAxis(int x, int y)
        {
            axis[0] = x;
            axis[1] = y;
            return axis;
        }

        /// <summary>
        /// Promowanie na figure pole zawiera jego nowy stan
        /// </summary>
        internal byte promotionOfFigure(byte newFigure)
        {
            fieldType = newFigure;
            return fieldType;
        }      

        /// <summary>
        /// kopiowanie pola
        /// </summary>
        public GameField fieldCopy()
        {
            // A new axis array is made, so the copy does not share coordinates with the source.
            return new GameField(axis[0], axis[1], fieldType);
        }
    }
}
