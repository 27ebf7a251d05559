// A plain stand-in for Unity's scene manager, Unity UI and TextMeshPro, beside the engine's in
// Unity.cs: the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.next = name;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float maxValue = 1;
        float v;
        public float value { get => v; set => v = Math.Min(value, maxValue); }
    }
}

namespace TMPro
{
    using UnityEngine;
    public class TextMeshProUGUI : Component
    {
        public string text;
    }

    public class TMP_Dropdown : Component
    {
        public class OptionData { public string text; }

        public int value;
        public string caption;
        public List<OptionData> options = new();
        public void RefreshShownValue() => caption = options[value].text;
    }
}
