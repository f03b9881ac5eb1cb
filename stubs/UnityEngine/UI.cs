// Stand-in for the Unity engine, not Unity itself: the UI components the screens use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick { get; } = new();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            /// <summary>
            /// Clears every listener here; Unity's version keeps listeners set in the Inspector,
            /// which this stub lacks.
            /// </summary>
            public void RemoveAllListeners()
            {
                listeners.Clear();
            }

            // The host's click.
            public void Invoke()
            {
                listeners.ForEach(call => call());
            }
        }
    }
}
