/*
 * Generates the legal moves for one side on a 10-row, 8-column board whose even and odd rows are
 * offset, and reports when a game has ended. The public generateLegalMoves scans every field and,
 * for each of the side's pieces, tries king captures first, then pawn captures, then plain steps
 * and slides. Captures are expanded into chains by replaying each jump on board copies, and the
 * resulting tree is flattened into one Moves per path. The pawnAttacked and kingAttacked flags are
 * shared state: the capture generators set them, the plain-move helpers read them, and only
 * generateLegalMoves clears them, so a capture anywhere outranks every plain move. endOfGame reads
 * the figure counters and keeps a draw flag between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HoneyCheckers.LOGIC
{
    //  Sends informations about correctness of the current movement,
    //                       generating legal moves etc.
    [Serializable]
    class Referee
    {
        // Variables ----------------------------------------

            // GameBoard with his legal moves
            private Board _board;

            // Players data
            private Players _players; 

            // Set when a pawn or king capture is available
            private bool _pawnAttacked; 
            /// <summary>
            /// Set by generateKingsAttacks whenever a king has a capture, including during chain
            /// expansion on board copies. Once set, every later field in the scan skips its pawn
            /// captures and plain moves until generateLegalMoves clears it.
            /// </summary>
            private bool _kingAttacked; 

            /// <summary>
            /// Remembers that endOfGame has already seen one figure per side with both
            /// intelligences above zero. The first such check only sets it, and the next one
            /// returns a draw.
            /// </summary>
            private bool _draw = false; 
        // --------------------------------------------------


        // Default constructor with parameters, it will
        // initialize Board and Players
        public Referee(Board gameBoard, Players plays)
        {
            // Move generation does not read this stored board; generateLegalMoves and its helpers
            // work only on the board passed to them, while endOfGame uses the stored players.
            board        = gameBoard;
            players      = plays;
        }
	

        // Properties -------------------------------------
        internal Board board {
            get { 
                return _board;
            }
            set {
                _board = value;
            }
        }

        internal Players players {
            get { 
                return _players;
            }
            set {
                _players = value;
            }
        }

        /// <summary>
        /// After a scan, this reflects only the fields scanned before any king capture turned up,
        /// because later fields return before pawn captures are generated.
        /// </summary>
        public bool pawnAttacked {
            get {
                return _pawnAttacked;
            }
            set {
                _pawnAttacked = value;
            }
        }

        public bool kingAttacked {
            get {
                return _kingAttacked;
            }
            set {
                _kingAttacked = value;
            }
        }

        /// <summary>
        /// Exposes the same flag endOfGame uses, so outside code can set or clear it directly.
        /// </summary>
        public bool draw {
            get {
                return _draw;
            }
            set {
                _draw = value;
            }
        }
        // ------------------------------------------------
        
		
        // Main function to generate legal moves for player
        public List<Moves> generateLegalMoves(Board whichBoard, byte player)
        {
            // Three buckets in priority order. Each move is filed by the flag state right after
            // its own field was processed, so a field that found a king capture sends its moves to
            // the king list.
            List<Moves> rookMoves = new List<Moves>();
            List<Moves> pawnAttacksMoves = new List<Moves>();
            List<Moves> kingAttacksMoves = new List<Moves>();

            // Cleared once per scan, and only here. The per-field generators only ever set these
            // flags, so a capture found at one field suppresses plain moves at every later field,
            // and plain moves gathered earlier are discarded by the returns below.
            pawnAttacked = false;
            kingAttacked = false;
            // The last jump of the player's previous turn must not bar this turn's first step.
            whichBoard.direction[player - 1] = Common.NONE;

            // Get information about possible moves
            for (int i = 0; i < 10; i++)
            {
                // Rows run 0 to 9 and columns 0 to 7; the helpers below treat i as the row and j
                // as the column throughout.
                for (int j = 0; j < 8; j++)
                {
                    foreach (Moves move in generateLegalMoves(i, j, player, whichBoard))
                    {
                        // A field returns early once a flag is up, so a field's moves always
                        // belong to the highest class flagged so far. Checking kingAttacked first
                        // therefore files each batch correctly.
                        if (kingAttacked)
                            kingAttacksMoves.Add(move);

                        else if (pawnAttacked)
                            pawnAttacksMoves.Add(move);

                        else
                            rookMoves.Add(move);
                    }
                }
            }

            // Return corresponding rook moves info
            if (kingAttacksMoves.Count != 0) return kingAttacksMoves;
            // Example: if field (2,1) yields a plain slide and field (5,3) yields a pawn capture,
            // rookMoves holds the slide and pawnAttacksMoves the capture. Only the capture list is
            // returned, so capturing is compulsory.
            if (pawnAttacksMoves.Count != 0) return pawnAttacksMoves;

            // Reached only when no capture exists anywhere. The list is empty when the side has no
            // move at all.
            return rookMoves;
        }

        // Generate Legal moves where (i,j) is the position of the selected field
        private List<Moves> generateLegalMoves(int i, int j, byte player, Board whichBoard)
        {
            List<Moves> legalMoves = new List<Moves>();                  // stores all moves
            List<Moves> pawnAttacksMoves = new List<Moves>();            // stores pawn attacks
            List<Moves> kingAttacksMoves = new List<Moves>();            // stores king attacks

            // Fields are read as gameBoard[row, column].
            GameField field = whichBoard.gameBoard[i, j];                // current position

            // Ownership filter: black proceeds only on odd fieldType values, and white only on
            // even values other than EMPTY. Any other field gives an empty list.
            if (player == Common.BLACK && field.fieldType % 2 == 0)
                return legalMoves;

            else if (player == Common.WHITE && (field.fieldType % 2 != 0 || field.fieldType == Common.EMPTY))
                return legalMoves;

            // King captures come first. The result holds the single first jumps of a king on this
            // field, and kingAttacked is set if there are any.
            Moves kingAttack = generateKingsAttacks(i, j, whichBoard, player);
            // Each first jump is expanded in place. generateAllAttacks fills its next list with
            // follow-up jumps, building a tree rooted at that jump; false selects king jumps for
            // the follow-ups.
            foreach (Move listMove in kingAttack.movesList)
            {
                // Generate chained attacks
                generateAllAttacks(listMove, whichBoard.boardCopy(), player, false);

            }

            // Remove moves where nothing can be attacked
            foreach (Move listMove in kingAttack.movesList)
            {
                // Linearize moves for chained attacks
                linearize(listMove, new Moves(), kingAttacksMoves);

            }
            // Drops any sequence that ended up with no steps.
            kingAttacksMoves.RemoveAll(x => x.movesList.Count == 0);

            // Testing the flag as well as the list means that once an earlier field produced a
            // king capture, this field contributes nothing at all, not even its pawn captures or
            // plain moves.
            if (kingAttacksMoves.Count != 0 || kingAttacked)
            { 
                return kingAttacksMoves;
            }


            // Reached only when no king capture has been found at this or an earlier field.
            // generatePawnAttacks returns an empty set unless this field holds a pawn type.
            Moves pawnAttack = generatePawnAttacks(i, j, whichBoard, player);

            // Passing true makes generateAllAttacks look only for pawn jumps at each landing
            // field.
            foreach (Move listMove in pawnAttack.movesList)
            {

                // Generate chained attacks
                generateAllAttacks(listMove, whichBoard.boardCopy(), player, true);

            }


            // Remove moves where nothing can be attacked
            foreach (Move listMove in pawnAttack.movesList)
            {
                // Linearize moves for chained attacks
                linearize(listMove, new Moves(), pawnAttacksMoves);
            }
            pawnAttacksMoves.RemoveAll(x => x.movesList.Count == 0);
            // Same rule as for kings: a pawn capture here or at any earlier field hides this
            // field's plain moves.
            if (pawnAttacksMoves.Count != 0 || pawnAttacked)
            {     
                return pawnAttacksMoves;
            }
            // Generate all rook moves
            generateAllMoves(i, j, player, whichBoard).ForEach(x => legalMoves.Add(x));

            return legalMoves;
        }

        // Create better tree for moves
        private void linearize(Move move, Moves moves, List<Moves> listMoves)
        {
            // addMove changes the caller's moves in place. Each child branch gets its own copy
            // through movesCopy below.
            moves.addMove(move);

            // If rook can't attack anything - add moves
            if (move.next.Count == 0)
            {
                // A leaf closes one capture path. Example: a first jump A whose next list holds B
                // and C, neither with follow-ups, yields the two sequences [A, B] and [A, C]; A
                // alone is not added.
                listMoves.Add(moves);
            }
            foreach (Move nextMove in move.next)
            {
                linearize(nextMove.moveCopy(), moves.movesCopy(), listMoves);
            }
        }

        // Regular move of rook
        private List<Moves> generateAllMoves(int i, int j, byte player, Board whichBoard)
        {
            List<Moves> list = new List<Moves>();
            Moves moves = new Moves();

            // If field content rook
            if (whichBoard.getFieldContent(i, j).fieldType == Common.BLACK ||
                whichBoard.getFieldContent(i, j).fieldType == Common.WHITE)
            {
                // Pawn types get six one-step candidates: two sideways steps and two diagonal
                // steps for each colour. A helper returns the (-1,-1,-1,-1) sentinel when its step
                // is impossible or belongs to the other colour.
                moves.addMove(pawnToLeft(i, j, player, whichBoard));
                moves.addMove(pawnToRight(i, j, player, whichBoard));
                moves.addMove(blackPawnToLeftBottom(i, j, player, whichBoard));
                moves.addMove(blackPawnToRightBottom(i, j, player, whichBoard));
                moves.addMove(whitePawnToLeftTop(i, j, player, whichBoard));
                moves.addMove(whitePawnToRightTop(i, j, player, whichBoard));
            }
            else
            {
                // Any other owned field is handled as a sliding piece, collecting every reachable
                // free field in six directions.
                kingToLeft(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingToRight(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingToLeftBottom(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingToRightBottom(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingToLeftTop(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingToRightTop(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
            }

            // Strips the sentinels from the pawn helpers; the slide helpers add only real
            // destinations.
            moves.movesList.RemoveAll(x => x.Equal(new Move(-1, -1, -1, -1)));

            // Create multiple moves for each available move
            foreach (Move move in moves.movesList)
            {
                // Each step becomes its own one-move sequence, the same shape as a capture path
                // from linearize, so all three buckets hold comparable entries.
                Moves movesTemp = new Moves();
                movesTemp.addMove(move);
                list.Add(movesTemp);
            }

            return list;

        }

        // All functions generate regular moves
        #region All rook moves functions

        private Move pawnToLeft(int i, int j, byte player, Board whichBoard)
        {
            // Sideways step within the row, offered to either colour. It is withheld once any pawn
            // capture has been found.
            if (whichBoard.positionFree(i, j - 1) && !pawnAttacked)
                return new Move(i, j, i, j - 1);
            else
                return new Move(-1, -1, -1, -1);
        }

        private Move pawnToRight(int i, int j, byte player, Board whichBoard)
        {
            if (whichBoard.positionFree(i, j + 1) && !pawnAttacked)
                return new Move(i, j, i, j + 1);
            else
                return new Move(-1, -1, -1, -1);
        }

        /// <summary>
        /// The row below is offset by parity. From an even row the lower-left neighbour is (i+1,
        /// j-1), and from an odd row it is (i+1, j). Example: from (2,3) the step lands on (3,2),
        /// and from (3,3) it lands on (4,3).
        /// </summary>
        private Move blackPawnToLeftBottom(int i, int j, byte player, Board whichBoard)
        {
            if (player != Common.BLACK)
                return new Move(-1, -1, -1, -1);

            if (i % 2 == 0)
            {
                if (whichBoard.positionFree(i + 1, j - 1) && !pawnAttacked)
                {
                    return new Move(i, j, i + 1, j - 1);
                }
            }

            else
            {
                if (whichBoard.positionFree(i + 1, j))
                {
                    return new Move(i, j, i + 1, j);
                }
            }
            return new Move(-1, -1, -1, -1);
        }

        /// <summary>
        /// Mirror of the left step: the lower-right neighbour is (i+1, j) from an even row and
        /// (i+1, j+1) from an odd row.
        /// </summary>
        private Move blackPawnToRightBottom(int i, int j, byte player, Board whichBoard)
        {
            if (player != Common.BLACK)
                return new Move(-1, -1, -1, -1);

            if (i % 2 == 0)
            {
                if (whichBoard.positionFree(i + 1, j) && !pawnAttacked)
                {
                    return new Move(i, j, i + 1, j);
                }
            }
            else
            {
                if (whichBoard.positionFree(i + 1, j + 1))
                {

                    return new Move(i, j, i + 1, j + 1);
                }
            }
            return new Move(-1, -1, -1, -1);
        }

        /// <summary>
        /// White moves toward row 0 with the same parity rule. The upper-left neighbour is (i-1,
        /// j-1) from an even row and (i-1, j) from an odd row.
        /// </summary>
        private Move whitePawnToLeftTop(int i, int j, byte player, Board whichBoard)
        {
            if (player != Common.WHITE)
                return new Move(-1, -1, -1, -1);

            if (i % 2 == 0)
            {
                if (whichBoard.positionFree(i - 1, j - 1) && !pawnAttacked)
                {
                    return new Move(i, j, i - 1, j - 1);
                }
            }
            else
            {
                if (whichBoard.positionFree(i - 1, j))
                {
                    return new Move(i, j, i - 1, j);
                }
            }
            return new Move(-1, -1, -1, -1);
        }

        /// <summary>
        /// The upper-right neighbour is (i-1, j) from an even row and (i-1, j+1) from an odd row.
        /// </summary>
        private Move whitePawnToRightTop(int i, int j, byte player, Board whichBoard)
        {
            if (player != Common.WHITE)
                return new Move(-1, -1, -1, -1);

            if (i % 2 == 0)
            {
                if (whichBoard.positionFree(i - 1, j) && !pawnAttacked && player != Common.BLACK)
                {
                    return new Move(i, j, i - 1, j);
                }
            }
            else
            {
                if (whichBoard.positionFree(i - 1, j + 1))
                {
                    return new Move(i, j, i - 1, j + 1);
                }
            }
            return new Move(-1, -1, -1, -1);
        }

        /// <summary>
        /// Slides along the row, adding every free field up to the first occupied one or column 0.
        /// Example: a king on (4,5) with (4,4) and (4,3) free and (4,2) taken yields (4,4) and
        /// (4,3), both with from set to (4,5).
        /// </summary>
        private Moves kingToLeft(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempJ = j;

            while (tempJ > 0)
            {
                if (whichBoard.positionFree(i, tempJ - 1))
                {
                    moves.addMove(new Move(i, j, i, tempJ - 1));
                }
                else
                    break;

                tempJ--;
            }
            return moves;
        }

        /// <summary>
        /// Same slide to the right, stopping at column 7 or at the first occupied field.
        /// </summary>
        private Moves kingToRight(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempJ = j;

            while (tempJ < 7)
            {
                if (whichBoard.positionFree(i, tempJ + 1))
                {
                    moves.addMove(new Move(i, j, i, tempJ + 1));
                }
                else
                    break;

                tempJ++;
            }
            return moves;
        }

        /// <summary>
        /// Follows the lower-left diagonal by alternating the parity rule: from an even row it
        /// steps to column j-1, and from an odd row it keeps the column. The walk stops past row 9,
        /// at a blocked field, or when an even row is already at column 0. Example with all fields
        /// free from (2,3): (3,2), (4,2), (5,1), (6,1), (7,0), (8,0), then it stops.
        /// </summary>
        private Moves kingToLeftBottom(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            while (tempI < 9 && tempJ >= 0)
            {
                if (tempI % 2 == 0)
                {
                    if (tempJ == 0)
                    {
                        break;
                    }

                    if (whichBoard.positionFree(tempI + 1, tempJ - 1))
                        moves.addMove(new Move(i, j, tempI + 1, tempJ - 1));
                    else
                        break;

                    tempI++;
                    tempJ--;
                }
                else
                {
                    if (whichBoard.positionFree(tempI + 1, tempJ))
                        moves.addMove(new Move(i, j, tempI + 1, tempJ));
                    else
                        break;

                    tempI++;
                }
            }
            return moves;
        }

        /// <summary>
        /// Lower-right diagonal: it keeps the column from an even row and moves to j+1 from an odd
        /// row. An odd row already at column 7 ends the walk.
        /// </summary>
        private Moves kingToRightBottom(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            while (tempI < 9 && tempJ <= 7)
            {
                if (tempI % 2 == 0)
                {

                    if (whichBoard.positionFree(tempI + 1, tempJ))
                        moves.addMove(new Move(i, j, tempI + 1, tempJ));
                    else
                        break;

                    tempI++;
                }
                else
                {
                    if (tempJ == 7)
                    {
                        break;
                    }

                    if (whichBoard.positionFree(tempI + 1, tempJ + 1))
                        moves.addMove(new Move(i, j, tempI + 1, tempJ + 1));
                    else
                        break;

                    tempI++;
                    tempJ++;
                }
            }
            return moves;
        }

        /// <summary>
        /// Upper-left diagonal toward row 0, with the same alternation as kingToLeftBottom. The
        /// loop ends once row 0 is reached.
        /// </summary>
        private Moves kingToLeftTop(int i, int j, Board whichBoard, byte player)
        {

            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            while (tempI > 0 && tempJ >= 0)
            {
                if (tempI % 2 == 0)
                {

                    if (tempJ == 0)
                    {
                        break;
                    }

                    if (whichBoard.positionFree(tempI - 1, tempJ - 1))
                        moves.addMove(new Move(i, j, tempI - 1, tempJ - 1));
                    else
                        break;

                    tempI--;
                    tempJ--;
                }
                else
                {
                    if (whichBoard.positionFree(tempI - 1, tempJ))
                        moves.addMove(new Move(i, j, tempI - 1, tempJ));
                    else
                        break;

                    tempI--;
                }
            }
            return moves;
        }

        /// <summary>
        /// Upper-right diagonal, mirroring kingToRightBottom upward.
        /// </summary>
        private Moves kingToRightTop(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            while (tempI > 0 && tempJ <= 7)
            {
                if (tempI % 2 == 0)
                {

                    if (whichBoard.positionFree(tempI - 1, tempJ))
                        moves.addMove(new Move(i, j, tempI - 1, tempJ));
                    else
                        break;

                    tempI--;
                }
                else
                {
                    if (tempJ == 7)
                    {
                        break;
                    }

                    if (whichBoard.positionFree(tempI - 1, tempJ + 1))
                        moves.addMove(new Move(i, j, tempI - 1, tempJ + 1));
                    else
                        break;

                    tempI--;
                    tempJ++;
                }
            }
            return moves;
        }
        #endregion

        // Generate rook's moves in chain
        #region All rook moves functions
        private void generateAllAttacks(Move listMove, Board whichBoard, byte player, bool pawns)
        {
            // Plays this single jump on its own board copy so that the follow-up search sees the
            // board as it stands after the jump.
            Moves movesTemp = new Moves();
            movesTemp.addMove(listMove);
            Board boardTemp = whichBoard.boardCopy();
            boardTemp.makeMove(movesTemp, player);

            // Follow-ups are searched from the landing field, and each one is recursed into on a
            // fresh copy of the post-jump board, so sibling branches never see each other's play.
            // The recursion ends at a jump with no follow-up. The nested generators set a flag
            // that is already set, since this method only runs for jumps those generators
            // returned.
            if (pawns)
            {
                generatePawnAttacks(listMove.to[0], listMove.to[1], boardTemp.boardCopy(), player).movesList.ForEach(x => listMove.next.Add(x));

                foreach (Move copy in listMove.next)
                {
                    generateAllAttacks(copy, boardTemp.boardCopy(), player, pawns);
                }
            }
            else
            {
                generateKingsAttacks(listMove.to[0], listMove.to[1], boardTemp.boardCopy(), player).movesList.ForEach(x => listMove.next.Add(x));

                foreach (Move copy in listMove.next)
                {
                    generateAllAttacks(copy, boardTemp.boardCopy(), player, pawns);
                }
            }
        }
        #endregion
        // Attacking moves of the rook
        #region Special attacks of the rook
        private Moves generatePawnAttacks(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();

            // If field content rook
            if (whichBoard.getFieldContent(i, j).fieldType == Common.BLACK ||
                whichBoard.getFieldContent(i, j).fieldType == Common.WHITE)
            {
                // Six single jumps over an adjacent enemy: sideways in both directions for any
                // colour, plus two forward diagonal jumps for each colour.
                moves.addMove(pawnJumpToLeft(i, j, whichBoard, player));
                moves.addMove(pawnJumpToRight(i, j, whichBoard, player));
                moves.addMove(blackPawnJumpToLeftBottom(i, j, whichBoard, player));
                moves.addMove(blackPawnJumpToRightBottom(i, j, whichBoard, player));
                moves.addMove(whitePawnJumpToLeftTop(i, j, whichBoard, player));
                moves.addMove(whitePawnJumpToRightTop(i, j, whichBoard, player));
            }

            moves.movesList.RemoveAll(x => x.Equal(new Move(-1, -1, -1, -1)));

            // Setting the flag here lets generateLegalMoves and the plain-step helpers see a
            // capture as soon as one is found, including follow-up jumps found on board copies.
            if (moves.movesList.Count != 0)
                pawnAttacked = true;

            return moves;
        }

        private Move pawnJumpToLeft(int i, int j, Board whichBoard, byte player)
        {
            // j > 1 keeps the landing column j-2 on the board. Example: a pawn on (3,4) jumps an
            // enemy on (3,3) to a free (3,2).
            if (j > 1 && whichBoard.enemyAtTheGates(i, j - 1, player) &&
                whichBoard.positionFree(i, j - 2))
            {
                return new Move(i, j, i, j - 2);
            }

            return new Move(-1, -1, -1, -1);
        }

        private Move pawnJumpToRight(int i, int j, Board whichBoard, byte player)
        {
            // j < 6 keeps the landing column j+2 at most 7.
            if (j < 6 && whichBoard.enemyAtTheGates(i, j + 1, player) &&
                whichBoard.positionFree(i, j + 2))
            {
                return new Move(i, j, i, j + 2);
            }
            return new Move(-1, -1, -1, -1);
        }

        private Move blackPawnJumpToLeftBottom(int i, int j, Board whichBoard, byte player)
        {
            // Two rows down the lower-left diagonal always lands in column j-1, whatever the start
            // row's parity; only the jumped field differs. From even (4,3) the enemy must be on
            // (5,2) and the landing is (6,2). From odd (5,3) the enemy must be on (6,3) and the
            // landing is (7,2). i < 8 keeps the landing row at most 9, and the jump is skipped for
            // white.
            if (j > 0 && i < 8 && player != Common.WHITE)
            {
                if (i % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(i + 1, j - 1, player) &&
                        whichBoard.positionFree(i + 2, j - 1))
                    {
                        return new Move(i, j, i + 2, j - 1);
                    }
                }
                else
                {
                    if (whichBoard.enemyAtTheGates(i + 1, j, player) &&
                        whichBoard.positionFree(i + 2, j - 1))
                    {
                        return new Move(i, j, i + 2, j - 1);
                    }
                }
            }
            return new Move(-1, -1, -1, -1);
        }

        private Move blackPawnJumpToRightBottom(int i, int j, Board whichBoard, byte player)
        {
            // The lower-right jump lands on (i+2, j+1). The jumped field is (i+1, j) from an even
            // row and (i+1, j+1) from an odd row.
            if (j < 7 && i < 8 && player != Common.WHITE)
            {
                if (i % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(i + 1, j, player) &&
                        whichBoard.positionFree(i + 2, j + 1))
                    {
                        return new Move(i, j, i + 2, j + 1);
                    }
                }
                else
                {
                    if (whichBoard.enemyAtTheGates(i + 1, j + 1, player) &&
                        whichBoard.positionFree(i + 2, j + 1))
                    {
                        return new Move(i, j, i + 2, j + 1);
                    }
                }
            }
            return new Move(-1, -1, -1, -1);
        }

        private Move whitePawnJumpToLeftTop(int i, int j, Board whichBoard, byte player)
        {
            // Upward jumps for any colour but black. i > 1 keeps the landing row at least 0, and
            // the landing column is j-1 whatever the row parity.
            if (j > 0 && i > 1 && player != Common.BLACK)
            {
                if (i % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(i - 1, j - 1, player) &&
                        whichBoard.positionFree(i - 2, j - 1))
                    {
                        return new Move(i, j, i - 2, j - 1);
                    }
                }
                else
                {
                    if (whichBoard.enemyAtTheGates(i - 1, j, player) &&
                        whichBoard.positionFree(i - 2, j - 1))
                    {
                        return new Move(i, j, i - 2, j - 1);
                    }
                }

            }
            return new Move(-1, -1, -1, -1);
        }

        private Move whitePawnJumpToRightTop(int i, int j, Board whichBoard, byte player)
        {
            // The upper-right jump lands on (i-2, j+1); j < 7 keeps it on the board.
            if (j < 7 && i > 1 && player != Common.BLACK)
            {
                if (i % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(i - 1, j, player) &&
                        whichBoard.positionFree(i - 2, j + 1))
                    {
                        return new Move(i, j, i - 2, j + 1);
                    }
                }
                else
                {
                    if (whichBoard.enemyAtTheGates(i - 1, j + 1, player) &&
                        whichBoard.positionFree(i - 2, j + 1))
                    {
                        return new Move(i, j, i - 2, j + 1);
                    }
                }
            }
            return new Move(-1, -1, -1, -1);
        }

        private Moves generateKingsAttacks(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();

            // Only a king field is searched. Each direction collects every free field beyond the
            // first enemy reached along an otherwise clear line.
            if (whichBoard.getFieldContent(i, j).fieldType == Common.BKING ||
                whichBoard.getFieldContent(i, j).fieldType == Common.WKING)
            {
                kingJumpsToLeft(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingJumpsToRight(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingJumpsToLeftBottom(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingJumpsToRightBottom(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingJumpsToLeftTop(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                kingJumpsToRightTop(i, j, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
            }

            moves.movesList.RemoveAll(x => x.Equal(new Move(-1, -1, -1, -1)));

            // As with pawns, setting the flag here makes every later field in the scan drop its
            // pawn captures and plain moves.
            if (moves.movesList.Count != 0)
                kingAttacked = true;

            return moves;
        }

        private Moves kingJumpsToLeft(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempJ = j;

            // Walks left over free fields to the first non-free one. If that field holds an enemy,
            // every consecutive free field beyond it is a landing; otherwise there is no capture
            // this way. Example: king on (4,6), (4,5) free, enemy on (4,4), (4,3) and (4,2) free,
            // own piece on (4,1): the landings are (4,3) and (4,2). tempJ > 1 leaves room for a
            // field beyond the enemy.
            while (tempJ > 1)
            {
                if (whichBoard.enemyAtTheGates(i, tempJ - 1, player))
                {
                    tempJ--;
                    while (tempJ > 0)
                    {
                        if (whichBoard.positionFree(i, tempJ - 1))
                            moves.addMove(new Move(i, j, i, tempJ - 1));
                        else
                            break;

                        tempJ--;
                    }
                    break;
                }
                else 
                {
                    if (!whichBoard.positionFree(i, tempJ - 1)) { break;}
                }


                tempJ--;
            }
            return moves;
        }

        private Moves kingJumpsToRight(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempJ = j;

            // Rightward mirror; tempJ < 6 leaves a column beyond the enemy for a landing.
            while (tempJ < 6)
            {
                if (whichBoard.enemyAtTheGates(i, tempJ + 1, player))
                {
                    tempJ++;
                    while (tempJ < 7)
                    {
                        if (whichBoard.positionFree(i, tempJ + 1))
                            moves.addMove(new Move(i, j, i, tempJ + 1));
                        else
                            break;

                        tempJ++;
                    }
                    break;
                }
                else
                {
                    if (!whichBoard.positionFree(i, tempJ + 1)) {break;}
                }

                tempJ++;
            }
            return moves;
        }

        private Moves kingJumpsToLeftBottom(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            if (whichBoard.direction[player - 1] == Common.RIGHT_TOP)    // Can't attack the same figure
                return moves;

            // Walks the lower-left diagonal over free fields using the even/odd rule of
            // kingToLeftBottom. tempI < 8 keeps a row below the enemy for the landing.
            while (tempI < 8 && tempJ > 0)
            {
                if (tempI % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(tempI + 1, tempJ - 1, player))
                    {
                        // Starting the slide helper at the enemy's field collects every free field
                        // beyond it, but those moves carry the enemy's field as from.
                        kingToLeftBottom(tempI + 1, tempJ - 1, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                        if (!whichBoard.positionFree(tempI + 1, tempJ - 1)) {break;}
                    }

                    tempI++;
                    tempJ--;
                }

                else
                {
                    if (whichBoard.enemyAtTheGates(tempI + 1, tempJ, player))
                    {
                        kingToLeftBottom(tempI + 1, tempJ, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                        if (!whichBoard.positionFree(tempI + 1, tempJ)) {break;}
                    }

                    tempI++;
                }
            }

            // Rewrites from to the king's own field (i, j) on each landing, because the slide
            // helper started at the jumped field.
            foreach (Move movesTemp in moves.movesList)
            {
                movesTemp.from[0] = i;
                movesTemp.from[1] = j;
            }

            return moves;
        }

        private Moves kingJumpsToRightBottom(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            // Same scheme on the lower-right diagonal: it keeps the column from an even row and
            // moves to j+1 from an odd row, stopping at the first occupied field that is not an
            // enemy.
            while (tempI < 8 && tempJ < 7)
            {
                if (tempI % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(tempI + 1, tempJ, player))
                    {
                        kingToRightBottom(tempI + 1, tempJ, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                        if (!whichBoard.positionFree(tempI + 1, tempJ)) {break;}; 
                    }
                    tempI++;
                }
                else
                {
                    if (whichBoard.enemyAtTheGates(tempI + 1, tempJ + 1, player))
                    {
                        kingToRightBottom(tempI + 1, tempJ + 1, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                        if (!whichBoard.positionFree(tempI + 1, tempJ + 1)) {break;}
                    }
                    tempI++;
                    tempJ++;
                }
            }

            // As in the other diagonal searches, the landings inherit from from the jumped field
            // and are reset to the king's field here.
            foreach (Move movesTemp in moves.movesList)
            {
                movesTemp.from[0] = i;
                movesTemp.from[1] = j;
            }

            return moves;
        }

        private Moves kingJumpsToLeftTop(int i, int j, Board whichBoard, byte player)
        {

            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            // Upper-left diagonal; tempI > 1 leaves a row above the enemy for the landing.
            while (tempI > 1 && tempJ > 0)
            {
                if (tempI % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(tempI - 1, tempJ - 1, player))
                    {
                        kingToLeftTop(tempI - 1, tempJ - 1, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                       if(!whichBoard.positionFree(tempI - 1, tempJ - 1)){ break;};
                    }
                    tempI--;
                    tempJ--;
                }
                else
                {
                    if (whichBoard.enemyAtTheGates(tempI - 1, tempJ, player))
                    {
                        kingToLeftTop(tempI - 1, tempJ, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                        if (!whichBoard.positionFree(tempI - 1, tempJ)) { break;}
                    }
                    tempI--;
                }
            }

            foreach (Move movesTemp in moves.movesList)
            {
                movesTemp.from[0] = i;
                movesTemp.from[1] = j;
            }

            return moves;
        }

        private Moves kingJumpsToRightTop(int i, int j, Board whichBoard, byte player)
        {
            Moves moves = new Moves();
            int tempI = i;
            int tempJ = j;

            // Upper-right diagonal, with the same stop rules as the other three diagonal searches.
            while (tempI > 1 && tempJ < 7)
            {
                if (tempI % 2 == 0)
                {
                    if (whichBoard.enemyAtTheGates(tempI - 1, tempJ, player))
                    {
                        kingToRightTop(tempI - 1, tempJ, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                        if (!whichBoard.positionFree(tempI - 1, tempJ)) { break;}
                    }
                    tempI--;
                }
                else
                {
                    if (whichBoard.enemyAtTheGates(tempI - 1, tempJ + 1, player))
                    {
                        kingToRightTop(tempI - 1, tempJ + 1, whichBoard, player).movesList.ForEach(x => moves.movesList.Add(x));
                        break;
                    }
                    else
                    {
                        if (!whichBoard.positionFree(tempI - 1, tempJ + 1)) { break;}
                    }
                    tempI--;
                    tempJ++;
                }
            }

            foreach (Move movesTemp in moves.movesList)
            {
                movesTemp.from[0] = i;
                movesTemp.from[1] = j;
            }

            return moves;
        }
        #endregion


        // Check whether the game is completed
        public byte endOfGame(Board whichBoard)
        {
            // A side with no figures left loses. Black's counter is checked first, so if both
            // counters are zero the result is a white win.
            if (whichBoard.blackFiguresCounter == 0)
                return Common.WHITE; // White(Ants) wins

            else if (whichBoard.whiteFiguresCounter == 0)
                return Common.BLACK; // Black(Honey) wins

            // Declare a draw on the second check with one figure left on each side
            if (whichBoard.blackFiguresCounter == 1 && whichBoard.whiteFiguresCounter == 1 &&
                players.player1.intelligence > 0 && players.player2.intelligence > 0)
            {
                // A call with one figure per side and _draw unset returns THATS_NOT_THE_END after
                // setting the flag; the next call in that state returns DRAW. endOfGame never
                // clears _draw, so any later check with one figure each reports a draw at once.
                if (_draw) return Common.DRAW;
                _draw = true;
            }
            // Also returned when one figure each remains but either player's intelligence is zero
            // or less, so such a game is never drawn by this check.
            return Common.THATS_NOT_THE_END;
        }
    }
}
