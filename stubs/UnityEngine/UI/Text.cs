// Stand-in for the Unity engine (not Unity itself): the UI text label the game's scripts call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }
}
