// Stand-in for the Unity engine's built-in components (UnityEngine, UnityEngine.UI,
// UnityEngine.EventSystems): they hold what the scripts set, and the host reads it to draw the
// screen as text. Nothing is rendered and no sound is played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; }

		public static Camera main
		{
			get { return FindObjectOfType<Camera>(); }
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// Records the name of each clip played, for the host to show.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public static readonly List<string> played = new List<string>();

		public bool mute { get; set; }

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			PlayOneShot(clip);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, name = texture.name };
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude)
		{
			return Create(texture, rect, pivot, pixelsPerUnit);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
		public int sortingOrder { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name)
		{
			return state == name;
		}
	}

	/// <summary>
	/// A trigger leaves "Idle" on the next frame for a state named after it, which lasts stateTime
	/// seconds and then returns to "Idle".
	/// </summary>
	public class Animator : Behaviour
	{
		public static float stateTime = 0.3f;

		private string state = "Idle";
		private string trigger;
		private float timeLeft;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetTrigger(string name)
		{
			trigger = name;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}

		internal void advance(float deltaTime)
		{
			if (trigger != null)
			{
				state = trigger;
				trigger = null;
				timeLeft = stateTime;
			}
			else if (state != "Idle")
			{
				timeLeft -= deltaTime;
				if (timeLeft <= 0)
				{
					state = "Idle";
				}
			}
		}
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1;
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Text : Behaviour
	{
		public string text { get; set; } = string.Empty;
	}

	public class Toggle : Behaviour
	{
		public bool isOn { get; set; } = true;
	}

	public class GraphicRaycaster : Behaviour
	{
	}

	/// <summary>
	/// The host's layout pass calls CalculateLayoutInputHorizontal on every active grid each frame.
	/// </summary>
	public class GridLayoutGroup : EventSystems.UIBehaviour
	{
		public Vector2 spacing { get; set; }
		public RectOffset padding { get; set; } = new RectOffset();
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}

		public virtual void CalculateLayoutInputHorizontal()
		{
		}
	}
}
