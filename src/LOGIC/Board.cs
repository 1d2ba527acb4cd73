/*
 * Holds a 10-row by 8-column grid of GameField cells plus per-colour piece counters, applies moves
 * to it and notifies listeners. A game starts with newGame, or with a loaded board followed by
 * updateBoard. The public makeMove(Moves, player) records each step's figure and runs it through
 * the private overload. That overload walks a jump back from its target to find and remove one
 * enemy, lowers counters through killRock and promotes pieces reaching the far row. The Moves-only
 * makeMove relocates pieces and restores recorded figures, and addJumpedField writes a figure back
 * into a cell and counts it. boardChange fires per changed cell and countChange whenever counters
 * change; boardCopy returns a copy with no subscribers.
 */
using System;
using System.Linq;
using HoneyCheckers.EVENTARGS;
using System.Windows.Forms;
using System.Threading;

[assembly: CLSCompliantAttribute(true)]
namespace HoneyCheckers.LOGIC
{
    /// <summary>
    /// Class that controls game board.
    /// </summary>
    [Serializable()]
    class Board
    {
        /// <summary>
        /// The array starts as all nulls; the constructor's clear() fills all 80 cells, so code may
        /// rely on no cell being null.
        /// </summary>
        GameField[,] _gameBoard = new GameField[10, 8]; //creating all squares as a null
        /// <summary>
        /// Counters are bytes: newGame sets each to 24, killRock lowers the opponent's by one per
        /// capture, and addJumpedField raises them.
        /// </summary>
        byte _blackFiguresCounter;
        byte _whiteFiguresCounter;
        /// <summary>
        /// The private makeMove writes this with index player - 1, so player must be 1 or 2; each
        /// entry holds the direction of the first step of that player's latest jump, or
        /// Common.NONE.
        /// </summary>
        byte[] _direction = new byte[2]; //first - black player, second - white player

        public Board() //at the begging reset the board
        {
            clear();
        }

        /// <summary>
        /// Returns the live array, not a copy; writing cells through it changes this board without
        /// raising any event.
        /// </summary>
        internal GameField[,] gameBoard
        {
            get
            {
                return _gameBoard;
            }
        }
        public byte blackFiguresCounter
        {
            get
            {
                return _blackFiguresCounter;
            }
            set
            {
                _blackFiguresCounter = value;
            }
        }
        public byte whiteFiguresCounter
        {
            get
            {
                return _whiteFiguresCounter;
            }
            set
            {
                _whiteFiguresCounter = value;
            }
        }
        public byte[] direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }

        //Events
        [field: NonSerialized]
        public event EventHandler<boardEventArgs> boardChange;
        /// <summary>
        /// Both events are excluded from serialization, so a loaded board has no subscribers until
        /// they are attached again; updateBoard then re-sends the full state.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<countEventArgs> countChange;

        //Method returns content of the selected field
        public GameField getFieldContent(int x, int y)
        {
            // No bounds check: x must be 0–9 and y 0–7, otherwise the array access throws
            // IndexOutOfRangeException.
            return gameBoard[x, y];
        }
        //Method that resets the board
        public void clear()
        {
            // Resets counters but not direction and raises no events, so listeners keep showing
            // the old board until newGame or updateBoard runs.
            blackFiguresCounter = 0;
            whiteFiguresCounter = 0;
            for (byte i = 0; i < 10; i++)
            {
                for (byte j = 0; j < 8; j++)
                {
                    gameBoard[i, j] = new GameField(i, j, Common.EMPTY);
                }
            }
        }
        //Method used to initialing a new game. Every field has own content.
        public void newGame()
        {
            // Each side gets 3 rows of 8 columns, so 3 × 8 = 24 pieces.
            blackFiguresCounter = 24;
            whiteFiguresCounter = 24;
            // The count event fires before the cells are filled, so listeners see the new counts
            // first.
            if (countChange != null) countChange(this, new countEventArgs(blackFiguresCounter, whiteFiguresCounter));
            for (byte i = 0; i < 3; i++) 
            {
                for (byte j = 0; j < 8; j++) 
                {
                    gameBoard[i, j] = new GameField(i, j, Common.BLACK);
                    // Row i + 7 mirrors row i, so white occupies rows 7, 8 and 9 while black holds
                    // rows 0, 1 and 2.
                    gameBoard[i + 7, j] = new GameField(i + 7, j, Common.WHITE);
                }
            }
            // Middle rows 3 to 6 are rebuilt as empty so pieces left from an earlier game
            // disappear.
            for (byte i = 3; i < 7; i++) 
            {
                for (byte j = 0; j < 8; j++) 
                {
                    gameBoard[i, j] = new GameField(i, j, Common.EMPTY);
                }
            }
            if (boardChange != null)
            {
                // foreach over a two-dimensional array runs in row-major order, so listeners get
                // 80 events, row 0 first.
                foreach (GameField obj in this.gameBoard)
                    boardChange(this, new boardEventArgs(obj));
            }
        }
        //Method that updates the board after game loading
        public void updateBoard()
        {
            // Sends every cell and then both counters, so listeners can rebuild the whole display
            // from the current state.
            if (boardChange != null)
            {
                for (byte i = 0; i < 10; i++)
                {
                    for (byte j = 0; j < 8; j++)
                    {
                        boardChange(this, new boardEventArgs(gameBoard[i, j]));
                    }
                }
            }
            if (countChange != null) countChange(this, new countEventArgs(blackFiguresCounter, whiteFiguresCounter));
        }
        //Method returns a copy of the board.
        public Board boardCopy()
        {
            // The new board comes from the constructor, so it has its own empty GameField objects
            // and no subscribers; moves made on it redraw nothing and skip the animation pause.
            Board board = new Board();
            for (byte i = 0; i < 10; i++)
            {
                for (byte j = 0; j < 8; j++)
                {
                    // Only fieldType is copied into the copy's own cells, so changing a copied
                    // cell never touches this board's GameField objects.
                    board.gameBoard[i, j].fieldType = gameBoard[i, j].fieldType;
                }
            }
            board.blackFiguresCounter = blackFiguresCounter;
            board.whiteFiguresCounter = whiteFiguresCounter;
            // The direction array is copied, so jumps made on the copy leave this board's
            // directions alone.
            board.direction = (byte[])direction.Clone();
            return board;
        }
        /// <summary>
        /// Redraws Board or part of a board
        /// </summary>
        /// <param name="obj">Object with 'to' fields</param>
        public void makeMove(Moves obj)
        {
            GameField field;
            // Each step moves the piece object from 'from' to 'to' and empties the source. It does
            // not remove captured pieces, change counters or touch direction.
            foreach (Move move in obj.movesList)
            {
                field = getFieldContent(move.from[0], move.from[1]);
                shiftField(field, move.to[0], move.to[1]);
                resetField(move.from[0], move.from[1]);
                // A white king leaving row 0 or a black king leaving row 9 gets back the type
                // stored in move.figure. For example, a WKING moving from (0,3) whose move.figure
                // is WHITE lands as WHITE.
                if ((move.from[0] == 0) && (field.fieldType == Common.WKING) 
                    || (move.from[0] == 9) && (field.fieldType == Common.BKING))
                    gameBoard[move.to[0], move.to[1]].fieldType = move.figure;
                // field is the moved piece at its new place; the emptied source was already
                // reported by resetField.
                if (boardChange != null) boardChange(this, new boardEventArgs(field));
            }
        }
        //move overload for animation
        private void makeMove(Move obj, byte player)
        {
            // Coordinates are copied into ints; tempX and tempY start at the destination and walk
            // back toward the source.
            int x1 = obj.from[0];
            int y1 = obj.from[1];
            int x2 = obj.to[0];
            int y2 = obj.to[1];
            int tempX = x2;
            int tempY = y2;
            GameField tempField = getFieldContent(x1, y1);
            // Cleared on every step, so after a one-cell step the player's direction stays
            // Common.NONE.
            direction[player - 1] = Common.NONE;
            // A step of more than one row or column is a jump; a one-cell step skips the search
            // and only moves the piece.
            if (Math.Abs(x1 - x2) > 1 || Math.Abs(y1 - y2) > 1)
            {
                // Each pass checks the neighbour the next step toward the source lands on. The
                // first enemy found is removed, counted through killRock, and the loop ends, so
                // one Move captures at most one piece.
                while (tempX != x1 || tempY != y1)
                {
                    // Neighbour offsets depend on row parity: from an even row the adjacent cells
                    // in rows x±1 are at columns y-1 and y, from an odd row at y and y+1.
                    if (tempX % 2 == 0)
                    {
                        // The first branch taken sets the direction, seen from source to
                        // destination. For example, a jump from (4,2) to (4,4) sets RIGHT and
                        // checks (4,3) for an enemy before tempY becomes 3.
                        if (x1 == tempX && y1 < tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.RIGHT;
                            if (enemyAtTheGates(tempX, tempY - 1, player))
                            {
                                resetField(tempX, tempY - 1, obj);
                                killRock(player);
                                break;
                            }
                            tempY--;
                        }
                        if (x1 == tempX && y1 > tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.LEFT;
                            if (enemyAtTheGates(tempX, tempY + 1, player))
                            {
                                resetField(tempX, tempY + 1, obj);
                                killRock(player);
                                break;
                            }
                            tempY++;
                        }
                        // The branches are separate ifs, not else-if, so after one branch moves
                        // tempX or tempY, a later branch in the same pass may test from the new
                        // position.
                        if (x1 < tempX && y1 < tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.RIGHT_BOTTOM;
                            if (enemyAtTheGates(tempX - 1, tempY - 1, player))
                            {
                                resetField(tempX - 1, tempY - 1, obj);
                                killRock(player);
                                break;
                            }
                            tempX--;
                            tempY--;
                        }
                        if (x1 < tempX && y1 >= tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.LEFT_BOTTOM;
                            if (enemyAtTheGates(tempX - 1, tempY, player))
                            {
                                resetField(tempX - 1, tempY, obj);
                                killRock(player);
                                break;
                            }
                            tempX--;
                        }
                        if (x1 > tempX && y1 < tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.RIGHT_TOP;
                            if (enemyAtTheGates(tempX + 1, tempY - 1, player))
                            {
                                resetField(tempX + 1, tempY - 1, obj);
                                killRock(player);
                                break;
                            }
                            tempX++;
                            tempY--;
                        }
                        if (x1 > tempX && y1 >= tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.LEFT_TOP;
                            if (enemyAtTheGates(tempX + 1, tempY, player))
                            {
                                resetField(tempX + 1, tempY, obj);
                                killRock(player);
                                break;
                            }
                            tempX++;
                        }
                    }
                    else
                    {
                        // Odd rows use the shifted offsets: stepping to row tempX - 1 goes to
                        // column tempY or tempY + 1 rather than tempY - 1 or tempY.
                        if (x1 == tempX && y1 < tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.RIGHT;
                            if (enemyAtTheGates(tempX, tempY - 1, player))
                            {
                                resetField(tempX, tempY - 1, obj);
                                killRock(player);
                                break;
                            }
                            tempY--;
                        }
                        if (x1 == tempX && y1 > tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.LEFT;
                            if (enemyAtTheGates(tempX, tempY + 1, player))
                            {
                                resetField(tempX, tempY + 1, obj);
                                killRock(player);
                                break;
                            }
                            tempY++;
                        }
                        if (x1 < tempX && y1 <= tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.RIGHT_BOTTOM;
                            if (enemyAtTheGates(tempX - 1, tempY, player))
                            {
                                resetField(tempX - 1, tempY, obj);
                                killRock(player);
                                break;
                            }
                            tempX--;
                        }
                        if (x1 < tempX && y1 > tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.LEFT_BOTTOM;
                            if (enemyAtTheGates(tempX - 1, tempY + 1, player))
                            {
                                resetField(tempX - 1, tempY + 1, obj);
                                killRock(player);
                                break;
                            }
                            tempX--;
                            tempY++;
                        }
                        if (x1 > tempX && y1 <= tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.RIGHT_TOP;
                            if (enemyAtTheGates(tempX + 1, tempY, player))
                            {
                                resetField(tempX + 1, tempY, obj);
                                killRock(player);
                                break;
                            }
                            tempX++;
                        }
                        if (x1 > tempX && y1 > tempY)
                        {
                            if (direction[player - 1] == Common.NONE) direction[player - 1] = Common.LEFT_TOP;
                            if (enemyAtTheGates(tempX + 1, tempY + 1, player))
                            {
                                resetField(tempX + 1, tempY + 1, obj);
                                killRock(player);
                                break;
                            }
                            tempX++;
                            tempY++;
                        }
                    }
                }
            }
            // promotion to queen
            shiftField(tempField, x2, y2);
            // shiftField has left tempField referenced from both cells; resetField replaces the
            // source with a fresh empty field and reports it, so the source must be reset after
            // the shift.
            resetField(x1, y1);
            // Promotion is judged at the landing row: a black man on row 9 or a white man on row 0
            // is passed the matching king type through promotionOfFigure.
            if (tempField.fieldType == Common.BLACK && x2 == 9)
            {
                tempField.promotionOfFigure(Common.BKING);
            }
            if (tempField.fieldType == Common.WHITE && x2 == 0)
            {
                tempField.promotionOfFigure(Common.WKING);
            }
            // One event covers the moved piece; the captured and emptied cells were already
            // reported by resetField.
            if (boardChange != null) boardChange(this, new boardEventArgs(tempField));
        }
        //move all fields in Moves object
        public void makeMove(Moves obj, byte player)
        {
            foreach (Move move in obj.movesList)
            {
                // The piece type is recorded before moving; the Moves-only makeMove later uses it
                // to set the type of a king leaving row 0 or 9.
                move.figure = gameBoard[move.from[0], move.from[1]].fieldType;
                makeMove(move, player);
                // Pauses 100 ms per step only when someone listens for boardChange, so each step
                // shows on screen. This blocks the calling thread, while boards without
                // subscribers, such as copies, run without pause.
                if (boardChange != null) Thread.Sleep(100); //animation
            }
        }
        //help function used to move the field content
        private GameField shiftField(GameField field, int x, int y)
        {
            // The same GameField object is placed at the target and its own coordinates are
            // updated; the old cell still points to it until the caller resets it.
            gameBoard[x, y] = field;
            field.setFieldAxis(x, y);
            return field;
        }
        //help function used to reset field to initial values.
        private void resetField(int x, int y)
        {
            // A new object replaces the cell rather than the old one being changed, since the old
            // object may now sit at another cell after shiftField.
            gameBoard[x, y] = new GameField(x, y, Common.EMPTY);
            if (boardChange != null) boardChange(this, new boardEventArgs(getFieldContent(x, y)));
        }
        //overload function for makeMove(x,y,obj);
        private void resetField(int x, int y, Move obj)
        {
            // Records the cell's coordinates and figure type in killedRock before emptying it; an
            // already empty cell is left untouched and no event fires.
            if (gameBoard[x, y].fieldType != Common.EMPTY)
            {
                obj.killedRock = new byte[3] { (byte) x, (byte) y, gameBoard[x, y].fieldType};
                gameBoard[x, y] = new GameField(x, y, Common.EMPTY);
                if (boardChange != null) boardChange(this, new boardEventArgs(getFieldContent(x, y)));
            }
        }
        //function for game load
        public void addJumpedField(int x, int y, byte figure)
        {
            // Changes the existing cell object's type instead of replacing it, then increments the
            // counter for that colour; an EMPTY figure changes no counter.
            gameBoard[x, y].fieldType = figure;
            if (figure == Common.BLACK || figure == Common.BKING) blackFiguresCounter += 1;
            if (figure == Common.WHITE || figure == Common.WKING) whiteFiguresCounter += 1;
            if (boardChange != null) boardChange(this, new boardEventArgs(getFieldContent(x, y)));
            if (countChange != null) countChange(this, new countEventArgs(blackFiguresCounter, whiteFiguresCounter));
        }
        //help function used to 'kill' the rock. Updates the number of figures on the board.
        private void killRock(byte player)
        {
            // The mover's colour decides which counter drops: BLACK lowers the white counter, and
            // any other player value lowers the black counter.
            if (player == Common.BLACK)
                whiteFiguresCounter -= 1;
            else blackFiguresCounter -= 1;
            if (countChange != null) countChange(this, new countEventArgs(blackFiguresCounter, whiteFiguresCounter));
        }
        //help function for controlling if there are enemy figures around
        public bool enemyAtTheGates(int x, int y, byte player)
        {
            // True only for an opponent man or king; coordinates are not range-checked, so callers
            // must pass a cell inside the 10 × 8 grid.
            if (player == Common.BLACK)
                if (gameBoard[x, y].fieldType == Common.WHITE || gameBoard[x, y].fieldType == Common.WKING) return true;
            if (player == Common.WHITE)
                if (gameBoard[x, y].fieldType == Common.BLACK || gameBoard[x, y].fieldType == Common.BKING) return true;
            return false;
        }
        //next help function for controlling if the field is free (without our figure|)
        public bool positionFree(int x, int y)
        {
            // Out-of-range coordinates return false before the array is touched, so neighbours
            // near the edge can be probed; any occupied cell, friend or foe, also gives false.
            if (x < 0 || y < 0 || x > 9 || y > 7) return false;
            else if (gameBoard[x, y].fieldType == Common.EMPTY) 
                return true;
            else return false;
        }
    }
}
