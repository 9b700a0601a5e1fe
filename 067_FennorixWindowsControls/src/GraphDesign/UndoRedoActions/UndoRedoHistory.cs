using System;
using System.Collections.Generic;

namespace Fennorix.Windows.Controls.GraphDesign.UndoRedoActions
{
    /// <summary>A change made on the canvas that can be taken back and made again.</summary>
    public interface IUndoRedoAction
    {
        void Undo();

        void Redo();
    }

    /// <summary>The changes made on a canvas, in order. A new change drops what was undone before it.</summary>
    public class UndoRedoHistory
    {
        private readonly List<IUndoRedoAction> _actions = new List<IUndoRedoAction>();
        private int _position;

        public event EventHandler Changed;

        public bool CanUndo => _position > 0;

        public bool CanRedo => _position < _actions.Count;

        /// <summary>Records a change that has already been made.</summary>
        public void Add(IUndoRedoAction action)
        {
            _actions.RemoveRange(_position, _actions.Count - _position);
            _actions.Add(action);
            _position++;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Undo()
        {
            if (!CanUndo) return;
            _actions[--_position].Undo();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (!CanRedo) return;
            _actions[_position++].Redo();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            _actions.Clear();
            _position = 0;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
