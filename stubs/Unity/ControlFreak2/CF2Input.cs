// Stand-in for ControlFreak2's CF2Input: the on-screen buttons and sticks, read by name (ATK, KI, TELEPORT,
// BLOCK, SCREEN_TAB, CHARGE, Horizontal, Vertical). Press, Hold and SetAxis (stand-in extras) are how the
// player or a test works them; a button goes down at the start of the next frame and up once released.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        private class ButtonState
        {
            public bool held, down, releaseNextFrame;
            public float releaseAt;
        }

        private static readonly Dictionary<string, ButtonState> buttons = new Dictionary<string, ButtonState>();
        private static readonly Dictionary<string, float> toPress = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static CF2Input()
        {
            EngineLoop.BeforeFrame += () =>
            {
                foreach (ButtonState b in buttons.Values)
                {
                    b.down = false;
                    if (b.held && (b.releaseNextFrame || Time.time >= b.releaseAt))
                    {
                        b.held = false;
                    }
                }
                foreach (KeyValuePair<string, float> press in toPress)
                {
                    ButtonState b = State(press.Key);
                    b.down = !b.held;
                    b.held = true;
                    b.releaseNextFrame = press.Value <= 0f;
                    b.releaseAt = Time.time + press.Value;
                }
                toPress.Clear();
            };
        }

        private static ButtonState State(string name)
        {
            ButtonState b;
            if (!buttons.TryGetValue(name, out b))
            {
                b = buttons[name] = new ButtonState();
            }
            return b;
        }

        // Down and held in the next frame, released in the one after.
        public static void Press(string button)
        {
            toPress[button] = 0f;
        }

        // Down in the next frame, held for that much game time, then released.
        public static void Hold(string button, float seconds)
        {
            toPress[button] = seconds;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }

        public static bool GetButton(string name)
        {
            return State(name).held;
        }

        public static bool GetButtonDown(string name)
        {
            return State(name).down;
        }
    }
}
