// Stand-in for GamepadInput: pad buttons are read through the engine's joystick button keys
// (A = button 0, B = 1, X = 2, Y = 3; pad One = joystick 1, Two = joystick 2, Any = any joystick).
using UnityEngine;

namespace GamepadInput
{
	public static class GamePad
	{
		public enum Button { A, B, X, Y }
		public enum Index { Any, One, Two }

		public static bool GetButtonDown(Button button, Index controlIndex) { return Input.GetKeyDown(Key(button, controlIndex)); }
		public static bool GetButton(Button button, Index controlIndex) { return Input.GetKey(Key(button, controlIndex)); }

		static KeyCode Key(Button button, Index controlIndex)
		{
			KeyCode first = controlIndex == Index.One ? KeyCode.Joystick1Button0
				: controlIndex == Index.Two ? KeyCode.Joystick2Button0 : KeyCode.JoystickButton0;
			return first + (int)button;
		}
	}
}
