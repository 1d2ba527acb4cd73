/*
 * Keeps undo and redo stacks of played moves, with each entry pairing a Moves object with a player
 * byte. Recording a move pushes it for undo and empties redo. Undo and redo move the top entry
 * across, call reverseMoves on it and return it, and every change raises historyChange. The event
 * is not serialized, so handlers must be attached again after loading.
 */
using System;
using System.Collections.Generic;

namespace HoneyCheckers.LOGIC
{
    [Serializable()]
    class History
    {
        [Serializable()]
        public struct historyData
        { 
            public Moves moves;
            public byte plays;
        }

        private Stack<historyData> _undoStack = new Stack<historyData>();
        private Stack<historyData> _redoStack = new Stack<historyData>();



        public History()
        {}

        internal Stack<historyData> undoStack
        {
            get { return _undoStack; }
        }
    
        internal Stack<historyData> redoStack
        {
            get { return _redoStack; }
            set { _redoStack = value; }
        }

        /// <summary>
        /// zdarzenie informuje o zmianie historyData
        /// </summary>
        [field: NonSerialized]
        public event EventHandler historyChange;

        //undo,redo,push
        public void newGame()
        {            
            undoStack.Clear();
            redoStack.Clear();
            if (historyChange != null)
                historyChange(this, new EventArgs());
        }

        public void movePlayed(Moves move, byte player)
        {
            historyData hData = new historyData();
            hData.moves = move;
            hData.plays = player;
            undoStack.Push(hData);
            // A newly played move discards every redo entry, so redo only replays what undo
            // removed since the last move.
            redoStack.Clear();
            if (historyChange != null)
                historyChange(this, new EventArgs());
        }

        public historyData undo()
        {
            // Pop throws InvalidOperationException on an empty stack, so callers must check
            // undoStack.Count first.
            historyData tempData = undoStack.Pop();
            redoStack.Push(tempData);
            // tempData is a struct copy, but moves is a reference, so reverseMoves changes the
            // same object now stored on the redo stack.
            tempData.moves.reverseMoves();
            if (historyChange != null)
                historyChange(this, new EventArgs());
            return tempData;
        }

        public historyData redo()
        {
            historyData tempData = redoStack.Pop();
            undoStack.Push(tempData);
            tempData.moves.reverseMoves();
            if (historyChange != null)
                historyChange(this, new EventArgs());
            return tempData;
        }

        public void updateHistory()
        {
            if (historyChange != null)
                historyChange(this, new EventArgs());

        }
    }
}
