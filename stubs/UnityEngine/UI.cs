// Stand-in for the Unity engine's UI (UnityEngine.UI and UnityEngine.Events, 4.6 API): only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}
}
