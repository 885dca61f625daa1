// Stand-in for Unity's UI: a text label and a button whose clicks the host hands in.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) { listeners += call; }
            public void Invoke() { if (listeners != null) listeners(); }
        }
    }
}
