// A plain stand-in for TextMeshPro, not TextMeshPro: a text component that only keeps its text.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
