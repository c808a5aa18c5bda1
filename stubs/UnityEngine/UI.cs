// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): images, texts and buttons.
// Nothing is drawn, so there is no layout: SetNativeSize has nothing to size.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() { listeners.ForEach(l => l()); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
