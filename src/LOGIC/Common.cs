namespace HoneyCheckers.LOGIC
{
    public static class Common
    {
        /// <summary>
        /// Definicje dla rodzajow pol
        /// </summary>       
        public const byte EMPTY  = 0; //pole bez figury
        /// <summary>
        /// Order matters: Hexagon.Paint picks images by value - 1, and kings are pawn codes + 2.
        /// </summary>
        public const byte BLACK  = 1; // pole z pionkiem czarnym
        public const byte WHITE  = 2; // pole z pionkiem bialym
        public const byte BKING  = 3; // pole z damka czarna
        public const byte WKING  = 4; // pole z damka biala

        /// <summary>
        /// Definicje dla graczy
        /// </summary>
        public const string PLAYER1 = "White player";
        public const string PLAYER2 = "Black player";

        /// <summary>
        /// Definicje dla kierunkow
        /// </summary>
        public const byte NONE         = 0;     //brak kierunku
        public const byte LEFT         = 1;     //lewo
        public const byte RIGHT        = 2;     //prawo
        public const byte LEFT_BOTTOM  = 3;     //lewo-dol
        public const byte RIGHT_BOTTOM = 4;     //prawo-dol
        public const byte LEFT_TOP     = 5;     //lewo-gora
        public const byte RIGHT_TOP    = 6;     //prawo-gora

        /// <summary>
        /// Definicje dla spradzania ramka
        /// </summary>
        public const  byte THATS_NOT_THE_END = 0;        //nie jest konieczne sprawdzanie dalej
        public const  byte DRAW              = 8;
        /// <summary>
        /// JUMPED_FIGURE and PROMOTED_FIGURE share the value 1000, so capture and promotion weigh
        /// the same.
        /// </summary>
        public const int  JUMPED_FIGURE      = 1000;
        public const int  PROMOTED_FIGURE    = 1000;
        public const int  MOVE_FORWARD       = 500;
    }
}
