// Stand-in for Unity's built-in components and assets that the game touches: Animator, AudioSource,
// SkinnedMeshRenderer, Material, Texture, Sprite. No picture, sound or animation playback: those are the renderer's.
namespace UnityEngine
{
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { }
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material[] sharedMaterials = new Material[] { new Material("Default") };
		[NonSerialized] bool instanced;
		/// <summary>This renderer's own copies of its materials, as Unity makes them on first use.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced) { sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray(); instanced = true; }
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}
		public Material material { get => materials[0]; set => materials = new[] { value }; }
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}
	public class AnimationClip : Object
	{
		public float length = 1f;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) => events.Add(evt);
	}
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
		[NonSerialized] readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) => integers[name] = value;
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
	}
}
