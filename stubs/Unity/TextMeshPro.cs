// Stand-in for TextMeshPro (not its code): text components with the members the console uses.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;

        public float alpha { get => color.a; set => color.a = value; }

        // A plain measure: 0.1 units a character of the longest line, 0.2 units a line.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in text.Split('\n')) longest = System.Math.Max(longest, line.Length);
                return longest * 0.1f;
            }
        }

        public float preferredHeight => text.Split('\n').Length * 0.2f;
    }

    public class TMP_InputField : Behaviour
    {
        public string text = string.Empty;
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }
}
