// Stand-in for the engine's event triggers and events (UnityEngine.EventSystems, UnityEngine.Events):
// listeners are kept and called when the start program raises an event.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 _arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		// A call wired in a view ({target=@Path, method=Name}): that method on the target's object.
		internal Object target;
		internal string method;

		public void AddListener(UnityAction<T0> _call)
		{
			calls.Add(_call);
		}

		public void Invoke(T0 _arg0)
		{
			foreach (UnityAction<T0> c in calls.ToArray())
				c(_arg0);
			if (target)
				(target is Component ? ((Component)target).gameObject : (GameObject)target).SendMessage(method);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4,
		Drag = 5,
		BeginDrag = 13,
		EndDrag = 14
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}

	public class EventTrigger : Behaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers { get; set; } = new List<Entry>();

		internal void Fire(EventTriggerType _type, BaseEventData _data)
		{
			foreach (Entry e in triggers.ToArray())
				if (e.eventID == _type)
					e.callback.Invoke(_data);
		}
	}
}
