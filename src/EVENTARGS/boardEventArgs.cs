/*
 * Carries the GameField whose content changed, so boardChange subscribers can redraw that single
 * cell; the constructor stores it through the settable property.
 */
using System;
using HoneyCheckers.LOGIC;

namespace HoneyCheckers.EVENTARGS
{
    class boardEventArgs : EventArgs
    {
        GameField _field;

        public boardEventArgs(GameField changedField)
        {
            field = changedField;
        }

        //Property
        internal GameField field
        {
            get
            {
                return _field;
            }
            set
            {
                _field = value;
            }
        }
    }
}
