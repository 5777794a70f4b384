// Stand-in for the VR head SDK sample input (MojingSample.CrossPlatformInput.CrossPlatformInputManager): virtual buttons and axes that the host presses and sets.
using System.Collections.Generic;
using UnityEngine;

namespace MojingSample.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private class Button
        {
            public bool pressed;
            public int pressedFrame = -5;
            public int releasedFrame = -5;
        }

        private static readonly Dictionary<string, Button> _buttons = new Dictionary<string, Button>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        // Host API: a press (or release) made between frames is seen as Down (or Up) during the next frame.
        public static void PressButton(string name)
        {
            Button button = Get(name);
            if (button.pressed)
                return;
            button.pressed = true;
            button.pressedFrame = Time.frameCount;
        }

        public static void ReleaseButton(string name)
        {
            Button button = Get(name);
            if (!button.pressed)
                return;
            button.pressed = false;
            button.releasedFrame = Time.frameCount;
        }

        public static void SetAxis(string name, float value)
        {
            _axes[name] = value;
        }

        // Host API: releases every button and zeroes every axis.
        public static void ResetAll()
        {
            _buttons.Clear();
            _axes.Clear();
        }

        public static bool GetButton(string name)
        {
            return Get(name).pressed;
        }

        public static bool GetButtonDown(string name)
        {
            return Get(name).pressedFrame == Time.frameCount - 1;
        }

        public static bool GetButtonUp(string name)
        {
            return Get(name).releasedFrame == Time.frameCount - 1;
        }

        public static float GetAxis(string name)
        {
            float value;
            return _axes.TryGetValue(name, out value) ? value : 0f;
        }

        private static Button Get(string name)
        {
            Button button;
            if (!_buttons.TryGetValue(name, out button))
                _buttons[name] = button = new Button();
            return button;
        }
    }
}
