// Stand-in for UnityEngine's assets and scene parts with no device behind them: Shader, Material, Texture, TextAsset, Renderer, Light, Camera, AudioSource.

namespace UnityEngine {
	// No GPU here, so no shader is supported.
	public class Shader : Object {
		public bool isSupported { get { return false; } }

		public static Shader Find(string name) {
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Texture : Object {}

	public class Material : Object {
		public Shader shader;
		public Vector2 mainTextureOffset;

		public Material(Shader shader) { this.shader = shader; }
	}

	public class TextAsset : Object {
		string content;

		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material shared;

		public Material sharedMaterial {
			get { return shared ?? (shared = new Material(null)); }
			set { shared = value; }
		}
		public Material[] materials { get { return new Material[] { sharedMaterial }; } }
	}

	public class MeshRenderer : Renderer {}

	public class TrailRenderer : Renderer {}

	public class Light : Behaviour {}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
	}

	// No sound device: playing is a state.
	public class AudioSource : Behaviour {
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}
}
