// Stand-in for Unity's UI (namespace UnityEngine.UI), which cannot run here: a Text keeps its
// text, and a Button's onClick keeps the listeners that a click (Invoke) calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A copy keeps none of the original's listeners.
        internal override Component Copy()
        {
            Button copy = (Button)base.Copy();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action listener)
            {
                listeners.Add(listener);
            }

            public void Invoke()
            {
                foreach (Action listener in listeners.ToArray())
                {
                    listener();
                }
            }
        }
    }
}
