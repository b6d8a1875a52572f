// Stand-in for the Unity engine (UnityEngine): audio, animation, rendering, particles, camera, textures, fonts and TextMesh, kept plain: state only, nothing drawn and no sound; audio clips and animation states run on Time.time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// ---------------------------------------------------------------- audio

	/// <summary>A sound. length is in seconds; 0 means unknown, and such a clip plays until stopped.</summary>
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	/// <summary>
	/// Plays a clip: isPlaying is true from Play until Stop, or until a clip of known length has
	/// run out when not looping. Without a clip nothing plays.
	/// </summary>
	public class AudioSource : Behaviour
	{
		AudioClip _clip;
		bool playing;
		float startedAt;

		public bool loop { get; set; }
		public float minDistance { get; set; } = 1f;

		/// <summary>Changing the clip stops what was playing.</summary>
		public AudioClip clip
		{
			get { return _clip; }
			set
			{
				if (!ReferenceEquals(_clip, value))
					playing = false;
				_clip = value;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (playing && (_clip == null || (!loop && _clip.length > 0f && Time.time - startedAt >= _clip.length)))
					playing = false;
				return playing;
			}
		}

		public void Play()
		{
			playing = _clip != null;
			startedAt = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;

		internal static void ResetState()
		{
			pause = false;
			volume = 1f;
		}
	}

	// ---------------------------------------------------------------- animation

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	/// <summary>An animation. length is in seconds (1 unless set).</summary>
	public class AnimationClip : Object
	{
		public WrapMode wrapMode { get; set; }
		public float length { get; set; } = 1f;
	}

	/// <summary>
	/// One clip in an Animation. While enabled its time runs with Time.time times speed. Played
	/// once (wrap mode Once, Clamp or Default) it stops and rewinds to 0 when it reaches the end;
	/// looping time keeps growing past the clip's length, as in Unity.
	/// </summary>
	public class AnimationState
	{
		internal Animation owner;
		AnimationClip _clip;
		float _speed = 1f;
		float _time;
		bool _enabled;
		float lastSync;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			_clip = clip;
			this.name = name;
			wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
			lastSync = Time.time;
		}

		public string name { get; set; }
		public AnimationClip clip { get { return _clip; } }
		public float length { get { return _clip != null ? _clip.length : 0f; } }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }

		public float speed
		{
			get { return _speed; }
			set
			{
				Sync();
				_speed = value;
			}
		}

		public float time
		{
			get
			{
				Sync();
				return _time;
			}
			set
			{
				Sync();
				_time = value;
			}
		}

		public bool enabled
		{
			get
			{
				Sync();
				return _enabled;
			}
			set
			{
				Sync();
				_enabled = value;
			}
		}

		/// <summary>The wrap mode in force: the state's own, else the clip's, else the Animation's.</summary>
		internal WrapMode EffectiveWrapMode()
		{
			if (wrapMode != WrapMode.Default)
				return wrapMode;
			if (_clip != null && _clip.wrapMode != WrapMode.Default)
				return _clip.wrapMode;
			return owner != null ? owner.wrapMode : WrapMode.Default;
		}

		/// <summary>Brings time up to Time.time.</summary>
		internal void Sync()
		{
			float now = Time.time;
			float dt = now - lastSync;
			lastSync = now;
			if (!_enabled || dt <= 0f || (owner != null && !owner.enabled))
				return;
			_time += dt * _speed;
			WrapMode mode = EffectiveWrapMode();
			float len = length;
			if ((mode == WrapMode.Once || mode == WrapMode.Default) && len > 0f)
			{
				if ((_speed >= 0f && _time >= len) || (_speed < 0f && _time <= 0f))
					Halt();
			}
		}

		internal void Halt()
		{
			_enabled = false;
			_time = 0f;
		}

		internal void Stop()
		{
			Sync();
			Halt();
		}

		internal AnimationState CloneFor(Animation newOwner)
		{
			AnimationState copy = (AnimationState)MemberwiseClone();
			copy.owner = newOwner;
			return copy;
		}

		public override string ToString()
		{
			return "AnimationState " + name;
		}
	}

	/// <summary>
	/// Holds clips by name, each with an AnimationState, and knows which it plays. Play and
	/// CrossFade switch at once (no blending): the other states of the same layer, or all with
	/// PlayMode.StopAll, are stopped; a state already playing is not rewound.
	/// </summary>
	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip _clip;
		WrapMode _wrapMode;

		/// <summary>The default clip, played by Play(). Setting it adds a state under the clip's name if none is there.</summary>
		public AnimationClip clip
		{
			get { return _clip; }
			set
			{
				_clip = value;
				if (value != null && Find(value.name) == null)
					states.Add(new AnimationState(this, value, value.name));
			}
		}

		/// <summary>Setting it sets the wrap mode of every state held now too.</summary>
		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set
			{
				_wrapMode = value;
				foreach (AnimationState s in states)
					s.wrapMode = value;
			}
		}

		/// <summary>The state of that name, or null.</summary>
		public AnimationState this[string name]
		{
			get { return Find(name); }
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
				{
					if (s.enabled)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.enabled;
		}

		/// <summary>
		/// Adds the clip under newName, replacing a state of that name. A null clip still gets a
		/// state, so a model set up without some clip keeps running. The first clip added becomes
		/// the default clip when there is none.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			int index = IndexOf(newName);
			AnimationState state = new AnimationState(this, clip, newName);
			if (index >= 0)
			{
				states[index].Stop();
				states[index] = state;
			}
			else
				states.Add(state);
			if (_clip == null && clip != null)
				_clip = clip;
		}

		public void RemoveClip(string clipName)
		{
			int index = IndexOf(clipName);
			if (index < 0)
				return;
			states[index].Stop();
			states.RemoveAt(index);
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return _clip != null && Play(_clip.name, PlayMode.StopSameLayer);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = Find(animation);
			if (state == null)
				return false;
			foreach (AnimationState s in states)
			{
				if (!ReferenceEquals(s, state) && (mode == PlayMode.StopAll || s.layer == state.layer))
					s.Stop();
			}
			if (!state.enabled)
				state.enabled = true;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop()
		{
			foreach (AnimationState s in states)
				s.Stop();
		}

		public void Stop(string name)
		{
			AnimationState s = Find(name);
			if (s != null)
				s.Stop();
		}

		AnimationState Find(string name)
		{
			int index = IndexOf(name);
			return index >= 0 ? states[index] : null;
		}

		int IndexOf(string name)
		{
			for (int i = 0; i < states.Count; i++)
			{
				if (states[i].name == name)
					return i;
			}
			return -1;
		}

		protected internal override void OnCloned()
		{
			base.OnCloned();
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in states)
				copies.Add(s.CloneFor(this));
			states = copies;
		}
	}

	// ---------------------------------------------------------------- rendering

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>A material: colour, main texture, and the float and texture-offset properties set on it.</summary>
	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		// The renderer that made this material as its own default, if one did.
		internal Renderer createdBy;

		public Material()
		{
		}

		public Material(Material source)
		{
			if (source == null)
				return;
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float value;
			return floats.TryGetValue(propertyName, out value) ? value : 0f;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 value;
			return offsets.TryGetValue(propertyName, out value) ? value : new Vector2(0f, 0f);
		}

		protected internal override void OnCloned()
		{
			base.OnCloned();
			floats = new Dictionary<string, float>(floats);
			offsets = new Dictionary<string, Vector2>(offsets);
			createdBy = null;
		}
	}

	/// <summary>
	/// Shows an object with its materials. A renderer given no material makes a default one of
	/// its own; a copy of the object gets its own copy of that default material, while materials
	/// that were assigned stay shared.
	/// </summary>
	public class Renderer : Component
	{
		bool _enabled = true;
		Material[] _materials;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public Material material
		{
			get
			{
				EnsureMaterial();
				return _materials[0];
			}
			set
			{
				if (_materials == null || _materials.Length == 0)
					_materials = new Material[1];
				_materials[0] = value;
			}
		}

		/// <summary>The material slots themselves, so changing a material in them changes this renderer's.</summary>
		public Material[] materials
		{
			get
			{
				EnsureMaterial();
				return _materials;
			}
			set { _materials = value != null ? (Material[])value.Clone() : null; }
		}

		void EnsureMaterial()
		{
			if (_materials == null || _materials.Length == 0)
			{
				Material own = new Material();
				own.createdBy = this;
				_materials = new Material[] { own };
			}
		}

		protected internal override void OnCloned()
		{
			base.OnCloned();
			if (_materials == null)
				return;
			_materials = (Material[])_materials.Clone();
			for (int i = 0; i < _materials.Length; i++)
			{
				Material m = _materials[i];
				if (m != null && m.createdBy != null && !ReferenceEquals(m.createdBy, this))
				{
					Material copy = new Material(m);
					copy.createdBy = this;
					_materials[i] = copy;
				}
			}
		}
	}

	public class Font : Object
	{
		public Material material { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	// ---------------------------------------------------------------- camera

	/// <summary>A perspective camera looking along its transform's forward axis.</summary>
	public class Camera : Behaviour
	{
		float _aspect = -1f;

		public float fieldOfView { get; set; } = 60f;

		/// <summary>Width over height; the screen's unless set.</summary>
		public float aspect
		{
			get { return _aspect > 0f ? _aspect : (Screen.height > 0 ? (float)Screen.width / Screen.height : 1f); }
			set { _aspect = value; }
		}

		/// <summary>The first enabled camera on a live object tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in new List<GameObject>(GameObject.Live))
				{
					if (go.tag != "MainCamera")
						continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		/// <summary>
		/// x and y from 0 to 1 across the view (0,0 bottom-left), z the distance in front of the
		/// camera.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			float z = local.z;
			float depth = Math.Abs(z) < 1e-6f ? (z < 0f ? -1e-6f : 1e-6f) : z;
			float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
			float x = local.x / (depth * tanHalf * aspect) * 0.5f + 0.5f;
			float y = local.y / (depth * tanHalf) * 0.5f + 0.5f;
			return new Vector3(x, y, z);
		}
	}
}
