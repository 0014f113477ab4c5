// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): they hold what the scripts
// set; a Slider keeps its value within minValue..maxValue; a Button's onClick is a UnityEvent.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Behaviour
    {
        float min, max = 1f, current;

        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }

    /// <summary>Its text writes through to its text component.</summary>
    public class InputField : Behaviour
    {
        public Text textComponent;

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }

        /// <summary>Focus: the stand-in has no keyboard to focus.</summary>
        public void ActivateInputField() { }

        public void Select() { }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Stand-in for the platform's leaderboard service: records and logs each reported score.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> reported = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            reported[board] = score;
            Debug.Log("Social.ReportScore " + board + " " + score);
            callback(true);
        }
    }
}
