/*
 * Coordinates a checkers game. It owns the board, move history and players, plus a referee that
 * judges positions and a negamax searcher. Each public action (new game, play, undo, redo, data
 * refresh) changes the board, history and players first. It then asks the referee whether the game
 * has ended. If so it raises winner; otherwise it raises possibleMoves with the legal moves for
 * the player to move and restarts a background search that raises bestMove.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using HoneyCheckers.EVENTARGS;

namespace HoneyCheckers.LOGIC
{
    /// <summary>
    /// Serialization skips the thread field and the event backing fields, so after deserialization
    /// they hold null and subscribers must attach again.
    /// </summary>
    [Serializable]
    class Manager
    {
        internal Board board {
            get { return _board; }
            set { _board = value; }
        }

        internal History history
        {
            get { return _history; }
            set { _history = value; }
        }

        internal Players players
        {
            get { return _players; }
            set { _players = value; }
        }

        internal Referee referee
        {
            get { return _referee; }
            set { _referee = value; }
        }

        internal Negamax negamax
        {
            get { return _negamax; }
            set { _negamax = value; }
        }

        public Thread negamaxThread
        {
            get { return _negamaxThread; }
            set { _negamaxThread = value; }
        }
        

        //Logic
        private Board _board = new Board();
        private History _history = new History();
        private Players _players = new Players();
        private Referee _referee;
        private Negamax _negamax;

        //Threading
        [NonSerialized]
        private Thread _negamaxThread;

        /// <summary>
        /// The field target marks the compiler-generated delegate field, and the add and remove
        /// accessors lock on the instance while changing it.
        /// </summary>
        [field: NonSerialized]
        event EventHandler<movesEventArgs> possible_Moves;
        public event EventHandler<movesEventArgs> possibleMoves
        {
            add
            {
                lock (this) { possible_Moves += value; }
            }
            remove
            {
                lock (this) { possible_Moves -= value; }
            }
        }

        [field: NonSerialized]
        event EventHandler<endEventArgs> _winner;
        public event EventHandler<endEventArgs> winner
        {
            add
            {
                lock (this) { _winner += value; }
            }
            remove
            {
                lock (this) { _winner -= value; }
            }
        }

        [field: NonSerialized]
        event EventHandler<bestMoveEventArgs> best_Move;
        public event EventHandler<bestMoveEventArgs> bestMove
        {
            add
            {
                lock (this) { best_Move += value; }
            }
            remove
            {
                lock (this) { best_Move -= value; }
            }
        }

        /// <summary>
        /// Field initializers run before this body, so board and players already exist here. The
        /// searcher gets its own Referee over the same board and players, so the draw flag cleared
        /// in undoMove is cleared only on this.referee.
        /// </summary>
        public Manager()
        {
            referee = new Referee(board, players);
            negamax = new Negamax(new Referee(board, players), players, history);
        }

        //public methods
        public void newGame()
        {
            board.newGame();
            players.newGame();
            history.newGame();
            // The moves are generated for whichever player players.newGame made current.
            List<Moves> considerdMoves = referee.generateLegalMoves(board, players.actualPlayer.figureType);
            possible_Moves(this, new movesEventArgs(considerdMoves));
            startNegamaxThread();
        }

        /// <summary>
        /// Any search still running is aborted before a new one starts. The thread is a background
        /// thread, so it does not keep the process alive.
        /// </summary>
        public void startNegamaxThread()
        {
            if (negamaxThread != null && negamaxThread.IsAlive)
            {
                negamaxThread.Abort();
            }
            negamaxThread = new Thread(computeBestMove);
            negamaxThread.IsBackground = true;
            negamaxThread.Name = "Negamax Thread";
            negamaxThread.Start();
        }

        private void computeBestMove()
        {
            // The window starts at int.MinValue + 1 so that negating it gives int.MaxValue;
            // negating int.MinValue itself would overflow.
            Moves bestMove = negamax.negamaxMove(players.actualPlayer, board, players.actualPlayer.intelligence, int.MinValue + 1, int.MaxValue);
            // The event is raised on the search thread, so its handlers run there and not on the
            // caller's thread.
            if(best_Move != null)
                best_Move(this, new bestMoveEventArgs(bestMove));
        }

        public void playRound(Moves choosenMove)
        {
            // A move equal to the current player's last move is ignored, so submitting the same
            // move twice plays it only once.
            if (choosenMove.equals(players.actualPlayer.lastMove))
                return;
            board.makeMove(choosenMove, players.actualPlayer.figureType);
            players.actualPlayer.lastMove = choosenMove;
            history.movePlayed(choosenMove, players.actualPlayer.figureType);
            byte endReached;
            // Any result code above THATS_NOT_THE_END ends the game: the winner is reported, the
            // player is not switched and no search is started.
            if ((endReached = referee.endOfGame(board)) > Common.THATS_NOT_THE_END)
            {
                _winner(this, new endEventArgs(endReached));
            }
            else
            {
                players.switchActualPlayer();
                List<Moves> possibleMoves = referee.generateLegalMoves(board, players.actualPlayer.figureType);
                possible_Moves(this, new movesEventArgs(possibleMoves));
                startNegamaxThread();
            }
        }

        public void undoMove()
        {
            // The player is chosen from the undone moves and the board before the board is
            // changed.
            History.historyData histData = history.undo();
            players.getThisPlayer(histData.moves, board);
            players.updatePlayers();
            // The referee's draw flag is cleared so the restored position is judged again by
            // endOfGame.
            referee.draw = false;
            // After the moves are reversed, each captured piece is put back from the three values
            // in its killedRock entry. Unlike redoMove, undo does not switch players.
            board.makeMove(histData.moves);
            foreach (Move action in histData.moves.movesList)
            {
                if(action.killedRock != null)
                {
                    board.addJumpedField(action.killedRock[0], action.killedRock[1], action.killedRock[2]);
                }
            }
            byte endReached;
            if ((endReached = referee.endOfGame(board)) != Common.THATS_NOT_THE_END)
            {
                _winner(this, new endEventArgs(endReached));
            }
            else
            {
                // Legal moves are generated and a search is started only when a possibleMoves
                // handler is attached.
                if (possible_Moves != null)
                {
                    List<Moves> possibleMoves = referee.generateLegalMoves(board, players.actualPlayer.figureType);
                    possible_Moves(this, new movesEventArgs(possibleMoves));
                    startNegamaxThread();
                }
            }
        }

        public void redoMove()
        {
            History.historyData histData = history.redo();
            players.getThisPlayer(histData.moves, board);
            players.updatePlayers();
            // The redone moves are replayed with the current player's figure type, and then the
            // turn passes as it does in playRound.
            board.makeMove(histData.moves, players.actualPlayer.figureType);
            byte endReached;
            if ((endReached = referee.endOfGame(board)) != Common.THATS_NOT_THE_END)
            {
                _winner(this, new endEventArgs(endReached));
            }
            else
            {
                players.switchActualPlayer();
                List<Moves> possibleMoves = referee.generateLegalMoves(board, players.actualPlayer.figureType);
                if (possible_Moves != null)
                    possible_Moves(this, new movesEventArgs(possibleMoves));
                startNegamaxThread();
            }
        }

        /// <summary>
        /// This overload passes false for withoutWinner, so a finished game still reports its
        /// winner.
        /// </summary>
        public void updateData(bool switchP)
        {
            updateData(switchP, false);
        }
        
        public void updateData(bool switchP, bool withoutWinner)
        {
            board.updateBoard();
            history.updateHistory();
            players.updatePlayers();
            byte endReached;
            // When withoutWinner is true the end check is ignored, so move generation and a new
            // search run even if the game is over.
            if ((endReached = referee.endOfGame(board)) != Common.THATS_NOT_THE_END && !withoutWinner)
            {
                _winner(this, new endEventArgs(endReached));
            }
            else
            {
                if (switchP)
                    players.switchActualPlayer();
                List<Moves> possibleMoves = referee.generateLegalMoves(board, players.actualPlayer.figureType);
                possible_Moves(this, new movesEventArgs(possibleMoves));
                startNegamaxThread();
            }   
        }
    }
}
