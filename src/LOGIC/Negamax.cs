using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace HoneyCheckers.LOGIC
{
    // Logic sends informations depending on situation in current game of
    // game classes such as Board, Engine, History...

    [Serializable]
    class Negamax
    {
        private Referee _referee;
        private History _history;
        private Players _players;


        // Default constructor with parameters, it will
        // initialize Referee, Players and History
        public Negamax(Referee r, Players p, History h)
        {
            referee = r;
            players = p;
            history = h;
        }

        // Properties
        public Referee referee {
            get { return _referee; }
            set { _referee = value; }
        } 

        public History history {
            get {
                return _history;
            }
            set {
                _history = value;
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
        // Ends

        // Every function belongs to negamax algorithm

        // Run NegaMax and return moves for intelligence
        public Moves negamaxMove(Player plays, Board whichBoard, int deepness, int alpha, int beta)
        {
            Moves moveToReturn = new Moves();
            // int.MinValue + 1 so the caller can negate it without overflow, also when no move is
            // found.
            moveToReturn.rating = int.MinValue + 1;

            Random randGenerator = new Random();                // generates random coordinates for 'dumb engine'

            List<Moves> moves = referee.generateLegalMoves(whichBoard, plays.figureType);

            // Reduce likelihood of repeating moves after depth level
            if (moves.Count > 1 && plays == players.actualPlayer && deepness == players.actualPlayer.intelligence)
                moves.RemoveAll(x => x.equalsReverse(players.actualPlayer.lastMove));

            // If engine is 'dumb' play randomly
            if (players.actualPlayer.intelligence == 0)
            {
                return moves.ElementAt(randGenerator.Next(moves.Count));
            }

            // Evaluate lowest level (depth)
            else if (deepness <= 0)
            {
                foreach (Moves move in moves)
                {
                    Board tempBoard = whichBoard.boardCopy();
                    tempBoard.makeMove(move, plays.figureType);        // temp move

                    // Leaf scores are taken from the moving player's side and are negated by the
                    // caller, following negamax.
                    move.rating = evaluate(tempBoard, move, plays);    // evaluate score for move

                    if (moveToReturn.rating < move.rating)
                        moveToReturn = move;

                }
                return moveToReturn;
            }

            // Otherwise go down the tree
            else
            {
                foreach (Moves move in moves)
                {
                    Board tempBoard = whichBoard.boardCopy();
                    tempBoard.makeMove(move, plays.figureType);        // temp move

                    // Check whether it's the end of game
                    int gameEnd;
                    // A finished game returns the score at once, without searching the other
                    // moves. int.MinValue cannot be safely negated by the caller, because
                    // -int.MinValue overflows back to int.MinValue.
                    if ((gameEnd = evaluateEndOfGame(tempBoard, plays.figureType)) != 0)
                    {
                        move.rating = gameEnd;

                        return move;
                    }

                    // Change player and go down the tree
                    Player playerTemp;
                    if (referee.players.player1 == plays)
                        playerTemp = referee.players.player2;
                    else
                        playerTemp = referee.players.player1;

                    // The window is swapped and negated for the opponent: (alpha, beta) becomes
                    // (-beta, -alpha).
                    move.rating = -negamaxMove(playerTemp, tempBoard, deepness - 1, -beta, -alpha).rating; // recursive call

                    // Using >= means a tie replaces the earlier choice, so among equal moves the
                    // last one wins.
                    if (move.rating >= alpha)
                    {
                        moveToReturn = move;
                        alpha = move.rating;
                    }

                    // Beta cut-off
                    if (alpha >= beta)
                        break;
                }

                return moveToReturn;
            }
        }

        // Calculate ratings for current move
        private int evaluate(Board whichBoard, Moves moves, Player plays)
        {
            int rating = 0;
            // Adds 0 to 39 as a tie-breaker. A new Random created in quick succession can repeat
            // the same seed.
            Random randGenerator = new Random();              // randomizes the rating


            // For jump or promote
            rating += jumpOrPromoteScore(moves, plays);

            // Randomize result
            rating += randGenerator.Next(40);

            // Don't undo move
            rating -= stepBack(moves);

            // For end of game; it scores alone, since adding to int.MaxValue would overflow
            int gameEnd = evaluateEndOfGame(whichBoard, plays.figureType);
            if (gameEnd != 0)
                return gameEnd;

            // advance towards promote line
            rating += movePawnForward(moves, plays);

            return rating;
        }

        // Extra points for jump or promote
        private int jumpOrPromoteScore(Moves moves, Player plays)
        {
            int rating = 0;

            Move lastMove = moves.movesList.Last();

            // Worked example: a double capture that ends on the promotion row scores 2×1000 for
            // the captures plus 1000 once for the promotion.
            foreach (Move move in moves.movesList)
            {
                if (move.killedRock != null)
                    rating += Common.JUMPED_FIGURE;      // if killed rock
            }

            // && binds tighter than ||, so this reads as (player 2 reaches row 0) or (player 1
            // reaches row 9). Only a pawn promotes; makeMove records each step's piece in figure.
            if (moves.movesList.First().figure == plays.figureType &&
                (plays.figureType == Common.WHITE && lastMove.to[0] == 0 ||
                 plays.figureType == Common.BLACK && lastMove.to[0] == 9))
                rating += Common.PROMOTED_FIGURE;      // if pawn's promote

            return rating;
        }

        // Check whether it's end of the game
        private int evaluateEndOfGame(Board whichBoard, byte whoPlays)
        {
            if (whoPlays == Common.BLACK && whichBoard.whiteFiguresCounter == 0)
            {
                // An opponent with no pieces scores int.MaxValue for the mover. Losing every piece
                // scores int.MinValue.
                return int.MaxValue;
            }
            else if (whoPlays == Common.BLACK && whichBoard.blackFiguresCounter == 0)
            {
                return int.MinValue;
            }
            else if (whoPlays == Common.WHITE && whichBoard.blackFiguresCounter == 0)
            {
                return int.MaxValue;
            }
            else if (whoPlays == Common.WHITE && whichBoard.whiteFiguresCounter == 0)
            {
                return int.MinValue;
            }

            return 0;
        }

        // Advance toward promote line
        private int movePawnForward(Moves moves, Player plays)
        {
            if (plays.figureType == Common.BLACK)
            {
                // Player 1 moves toward higher row numbers and player 2 toward lower ones. The
                // score compares the first origin with the final landing row.
                if (moves.movesList.First().from[0] < moves.movesList.Last().to[0])
                    return Common.MOVE_FORWARD;
            }
            else
            {
                if (moves.movesList.First().from[0] > moves.movesList.Last().to[0])
                    return Common.MOVE_FORWARD;
            }


            return 0;
        }

        // Undo provided move
        private int stepBack(Moves moves)
        {
            try
            {

                // Only the 12 most recent undo entries are checked against a reverse of this move.
                for (int i = 0; i < 12; i++)
                    if (i < history.undoStack.Count)
                        if (history.undoStack.ElementAt(i).moves.equalsReverse(moves))
                            return int.MaxValue;
            }
            catch // if exception occurs just repart
            {
                // This retries once after an exception, but the retry's result is thrown away, so
                // 0 is returned.
                stepBack(moves);
            }

            return 0;
        }
    }
}
