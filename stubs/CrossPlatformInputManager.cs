// Stand-in for Unity Standard Assets' CrossPlatformInput: the on-screen joystick's axes. GetAxis
// returns what the joystick holds; the host moves the joystick through SetAxis.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// What SetAxis last set for this axis, 0 when nothing holds it.
		/// </summary>
		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0f;
		}

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}
	}
}
