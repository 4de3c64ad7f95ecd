// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.SocialPlatforms).
// It renders nothing and plays no sound.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);

        // Calls each listener; an exception in one is printed as the frame loop does.
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                try { call(); } catch (Exception e) { Host.LogException(e); }
        }

        internal UnityEvent Copy()
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.calls.AddRange(calls);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Max(0f, Math.Min(1f, value)); }
        public Color color { get; set; } = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Only here so that the namespace exists.
    public interface ISocialPlatform { }
}
