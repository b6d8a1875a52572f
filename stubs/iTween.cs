// Stand-in for the iTween tween library: each call adds an iTween component that moves a value linearly over game time and sends the onstart/onupdate/oncomplete messages.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One running tween. It waits "delay" seconds (default 0), then moves its value from the start to
/// the end over "time" seconds (default 1) of game time, linearly ("easetype" is accepted and
/// ignored). It sends "onstart" when it starts, "onupdate" after every step and "oncomplete" when
/// done, each to its "...target" GameObject (default: the tweened object) with its "...params",
/// then destroys itself. Destroying the component cancels the tween. Keys are case-insensitive.
/// A new tween drops any earlier one of the same kind (move, rotate, scale, fade) still running on
/// its object, without that one's oncomplete; ValueTo tweens are left alone.
/// </summary>
public class iTween : MonoBehaviour
{
	const float Epsilon = 1e-4f;
	Hashtable args;
	float delay;
	float duration;
	float clock;
	bool started;
	bool finished;
	string kind;				// null for ValueTo, which never drops another tween
	Action begin;				// reads the start values when the tween starts
	Func<float, object> step;	// applies the value at fraction t; returns what onupdate sends (null: onupdateparams)

	public static Hashtable Hash(params object[] args)
	{
		if (args == null) return new Hashtable();
		if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key/value pairs; got an odd number of arguments.");
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves to "position" (Vector3 or Transform) and/or to "x", "y", "z"; "islocal" moves localPosition.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Move(target, args, delegate(iTween tween, Vector3 from)
		{
			Vector3 to = from;
			object position = tween.Get("position");
			if (position is Transform) to = tween.GetBool("islocal") ? ((Transform)position).localPosition : ((Transform)position).position;
			else if (position != null) to = ToVector3(position);
			return tween.OverrideXYZ(to);
		});
	}

	/// <summary>Moves by "amount" (Vector3) and/or "x", "y", "z"; "islocal" moves localPosition.</summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Move(target, args, delegate(iTween tween, Vector3 from) { return from + tween.Amount(); });
	}

	// Moves the position ("islocal": localPosition) from where it is when the tween starts to destination(tween, that position).
	static void Move(GameObject target, Hashtable args, Func<iTween, Vector3, Vector3> destination)
	{
		iTween tween = Launch(target, args, "move");
		bool local = tween.GetBool("islocal");
		Transform tr = target.transform;
		Vector3 from = Vector3.zero;
		Vector3 to = Vector3.zero;
		tween.begin = delegate
		{
			from = GetPosition(tr, local);
			to = destination(tween, from);
		};
		tween.step = delegate(float t)
		{
			SetPosition(tr, local, Lerp(from, to, t));
			return null;
		};
	}

	/// <summary>Rotates by "amount" (Vector3) and/or "x", "y", "z", given in full turns (1 = 360 degrees), about the object's own axes.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, "rotate");
		Transform tr = target.transform;
		Vector3 total = Vector3.zero;
		Vector3 applied = Vector3.zero;
		tween.begin = delegate
		{
			total = tween.Amount() * 360f;
			applied = Vector3.zero;
		};
		tween.step = delegate(float t)
		{
			Vector3 now = total * t;
			tr.Rotate(now - applied, Space.Self);
			applied = now;
			return null;
		};
	}

	/// <summary>Sets localScale to "scale" (Vector3 or Transform) and/or "x", "y", "z" at once, then scales back to the current localScale.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, "scale");
		Transform tr = target.transform;
		Vector3 to = tr.localScale;
		object scale = tween.Get("scale");
		Vector3 from = to;
		if (scale is Transform) from = ((Transform)scale).localScale;
		else if (scale != null) from = ToVector3(scale);
		from = tween.OverrideXYZ(from);
		tr.localScale = from;
		tween.step = delegate(float t)
		{
			tr.localScale = Lerp(from, to, t);
			return null;
		};
	}

	/// <summary>Fades the alpha of the object's GUITexture, GUIText material and Renderer material from their current alpha to "alpha" (or "amount").</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, "fade");
		float alpha = tween.GetFloat("alpha", tween.GetFloat("amount", 0f));
		List<AlphaSlot> slots = AlphaSlots(target);
		float[] from = new float[slots.Count];
		tween.begin = delegate
		{
			for (int i = 0; i < slots.Count; i++) from[i] = slots[i].Get();
		};
		tween.step = delegate(float t)
		{
			for (int i = 0; i < slots.Count; i++) slots[i].Set(from[i] + (alpha - from[i]) * t);
			return null;
		};
	}

	/// <summary>Sets the alpha (as FadeTo) to "alpha" (or "amount") at once, then fades back to the current alpha.</summary>
	public static void FadeFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, "fade");
		float alpha = tween.GetFloat("alpha", tween.GetFloat("amount", 0f));
		List<AlphaSlot> slots = AlphaSlots(target);
		float[] to = new float[slots.Count];
		for (int i = 0; i < slots.Count; i++)
		{
			to[i] = slots[i].Get();
			slots[i].Set(alpha);
		}
		tween.step = delegate(float t)
		{
			for (int i = 0; i < slots.Count; i++) slots[i].Set(alpha + (to[i] - alpha) * t);
			return null;
		};
	}

	/// <summary>
	/// Moves a value from "from" to "to" and sends it with every "onupdate": a float, or an int when
	/// both ends are ints, or a Vector2 / Vector3 / Color when "from" is one.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, null);
		object from = tween.Get("from");
		object to = tween.Get("to");
		if (from == null || to == null) throw new ArgumentException("iTween.ValueTo needs both \"from\" and \"to\".");
		if (from is Vector2)
		{
			Vector2 a = (Vector2)from;
			Vector2 b = ToVector2(to);
			tween.step = delegate(float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); };
		}
		else if (from is Vector3)
		{
			Vector3 a = (Vector3)from;
			Vector3 b = ToVector3(to);
			tween.step = delegate(float t) { return Lerp(a, b, t); };
		}
		else if (from is Color)
		{
			Color a = (Color)from;
			Color b = (Color)to;
			tween.step = delegate(float t)
			{
				Color c = a;
				c.r = a.r + (b.r - a.r) * t;
				c.g = a.g + (b.g - a.g) * t;
				c.b = a.b + (b.b - a.b) * t;
				c.a = a.a + (b.a - a.a) * t;
				return c;
			};
		}
		else
		{
			float a = Convert.ToSingle(from);
			float b = Convert.ToSingle(to);
			if (from is int && to is int) tween.step = delegate(float t) { return (int)Math.Round(a + (b - a) * t); };
			else tween.step = delegate(float t) { return a + (b - a) * t; };
		}
	}

	// A tween copied along with its object by Instantiate would drive the original's values, so the
	// copy is dropped.
	protected internal override void OnCloned()
	{
		finished = true;
		Destroy(this);
	}

	void Update()
	{
		if (finished) return;
		clock += Time.deltaTime;
		// Summed frame times drift a little below round values, hence the small allowance.
		if (clock + Epsilon < delay) return;
		if (!started)
		{
			started = true;
			if (begin != null) begin();
			Send("onstart", null, false);
			if (finished) return;
		}
		float elapsed = clock - delay;
		float t = duration <= 0f || elapsed + Epsilon >= duration ? 1f : Math.Max(0f, elapsed / duration);
		object value = step != null ? step(t) : null;
		if (value != null) Send("onupdate", value, true);
		else Send("onupdate", null, false);
		if (t < 1f || finished) return;
		finished = true;
		Destroy(this);
		Send("oncomplete", null, false);
	}

	static iTween Launch(GameObject target, Hashtable args, string kind)
	{
		if (target == null) throw new ArgumentNullException("target");
		if (kind != null)
		{
			foreach (iTween running in target.GetComponents<iTween>())
			{
				if (running.kind != kind || running.finished) continue;
				running.finished = true;
				Destroy(running);
			}
		}
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		// Keys are read case-insensitively ("easeType" and "easetype" alike).
		tween.args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		if (args != null)
		{
			foreach (DictionaryEntry entry in args)
			{
				string key = entry.Key as string;
				if (key != null) tween.args[key] = entry.Value;
			}
		}
		tween.duration = tween.GetFloat("time", 1f);
		tween.delay = tween.GetFloat("delay", 0f);
		return tween;
	}

	// Sends event+"" (the method name) to event+"target" with event+"params"; value, when given, replaces the params.
	void Send(string evt, object value, bool hasValue)
	{
		string method = Get(evt) as string;
		if (string.IsNullOrEmpty(method)) return;
		object given = Get(evt + "target");
		GameObject receiver;
		if (given == null) receiver = gameObject;
		else if (given is GameObject) receiver = (GameObject)given;
		else if (given is Component && (Component)given != null) receiver = ((Component)given).gameObject;
		else receiver = null;
		if (receiver == null) return;	// the target is gone
		object param = hasValue ? value : Get(evt + "params");
		if (param != null) receiver.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(method);
	}

	object Get(string key)
	{
		return args[key];
	}

	float GetFloat(string key, float fallback)
	{
		object v = args[key];
		return v == null ? fallback : Convert.ToSingle(v);
	}

	bool GetBool(string key)
	{
		object v = args[key];
		return v != null && Convert.ToBoolean(v);
	}

	// v with its x, y, z replaced by the "x", "y", "z" keys that are given.
	Vector3 OverrideXYZ(Vector3 v)
	{
		if (args["x"] != null) v.x = GetFloat("x", 0f);
		if (args["y"] != null) v.y = GetFloat("y", 0f);
		if (args["z"] != null) v.z = GetFloat("z", 0f);
		return v;
	}

	// "amount" (Vector3) with "x", "y", "z" applied over it.
	Vector3 Amount()
	{
		object amount = args["amount"];
		return OverrideXYZ(amount != null ? ToVector3(amount) : Vector3.zero);
	}

	static Vector3 GetPosition(Transform tr, bool local)
	{
		return local ? tr.localPosition : tr.position;
	}

	static void SetPosition(Transform tr, bool local, Vector3 p)
	{
		if (local) tr.localPosition = p;
		else tr.position = p;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a + (b - a) * t;
	}

	static Vector3 ToVector3(object v)
	{
		if (v is Vector3) return (Vector3)v;
		if (v is Vector2) return (Vector2)v;
		throw new ArgumentException("iTween expected a Vector3, got " + v.GetType().Name);
	}

	static Vector2 ToVector2(object v)
	{
		if (v is Vector2) return (Vector2)v;
		if (v is Vector3) return (Vector3)v;
		throw new ArgumentException("iTween expected a Vector2, got " + v.GetType().Name);
	}

	// One alpha the fades change: a getter and a setter.
	sealed class AlphaSlot
	{
		public Func<float> Get;
		public Action<float> Set;
	}

	static List<AlphaSlot> AlphaSlots(GameObject target)
	{
		List<AlphaSlot> slots = new List<AlphaSlot>();
		GUITexture texture = target.guiTexture;
		if (texture != null)
		{
			AlphaSlot slot = new AlphaSlot();
			slot.Get = delegate { return texture.color.a; };
			slot.Set = delegate(float a) { Color c = texture.color; c.a = a; texture.color = c; };
			slots.Add(slot);
		}
		GUIText text = target.guiText;
		if (text != null && text.material != null) slots.Add(MaterialSlot(text.material));
		Renderer renderer = target.renderer;
		if (renderer != null && renderer.material != null) slots.Add(MaterialSlot(renderer.material));
		return slots;
	}

	static AlphaSlot MaterialSlot(Material material)
	{
		AlphaSlot slot = new AlphaSlot();
		slot.Get = delegate { return material.color.a; };
		slot.Set = delegate(float a) { Color c = material.color; c.a = a; material.color = c; };
		return slot;
	}
}
