// A stand-in for the Unity engine's UI and pointer events: the types hold what the scripts set and read.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class RectOffset
	{
		public int left;
		public int top;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class GridLayoutGroup : Component
	{
		public RectOffset padding = new RectOffset();
		public Vector2 cellSize;
		public Vector2 spacing;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

// Empty: a script's using needs only the namespace.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
