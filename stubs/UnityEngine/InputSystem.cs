// Stand-in for Unity's Input System, not the package itself: named actions and the mouse pointer,
// pressed and moved by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        public static InputActionAsset actions { get; internal set; } = new();
    }

    public class InputActionAsset
    {
        private readonly Dictionary<string, InputAction> actions = new();

        public InputAction FindAction(string actionNameOrId)
        {
            if (!actions.TryGetValue(actionNameOrId, out InputAction action))
            {
                action = new InputAction();
                actions[actionNameOrId] = action;
            }
            return action;
        }
    }

    public class InputAction
    {
        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        private bool inProgress;

        // The host's press, or change of value while held: started once, then performed.
        public void Press(object value)
        {
            CallbackContext ctx = new CallbackContext(value);
            if (!inProgress)
            {
                inProgress = true;
                started?.Invoke(ctx);
            }
            performed?.Invoke(ctx);
        }

        public void Release()
        {
            inProgress = false;
            canceled?.Invoke(default);
        }

        public struct CallbackContext
        {
            private readonly object value;

            internal CallbackContext(object value)
            {
                this.value = value;
            }

            public T ReadValue<T>() where T : struct
            {
                return value is T t ? t : default;
            }
        }
    }

    public class Mouse
    {
        public static Mouse current { get; } = new();
        public Vector2Control position { get; } = new();
    }

    public class Vector2Control
    {
        private Vector2 value;

        public Vector2 ReadValue()
        {
            return value;
        }

        // The host moves the pointer, in screen pixels.
        public void Set(Vector2 position)
        {
            value = position;
        }
    }
}
