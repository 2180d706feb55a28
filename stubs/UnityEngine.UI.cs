// Stand-in for Unity's UI, scene manager and event system, as far as the game's scripts call them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A scene opens at the end of the frame, built by the host's scene builder.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.NextScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Host.NextScene = Host.BuildOrder[sceneBuildIndex];
        public static Scene GetActiveScene() => new Scene { name = Host.ActiveScene };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; private set; }
        /// <summary>
        /// Every constructed EventSystem becomes current at once here, whereas Unity sets current
        /// when one is enabled.
        /// </summary>
        public EventSystem() => current = this;
        // True in a frame in which the host's press is over a button.
        public bool IsPointerOverGameObject() => Host.PointerOverButton;
    }

    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
