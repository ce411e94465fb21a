// Stand-in for iTween (Bob Berkebile / Pixelplacement): MoveTo, RotateTo, ScaleTo and ValueTo run on the
// stand-in clock, end on the exact value, then call back.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component on its target. On its first frame it takes its start value
/// and eases to the end value over "time" seconds of Time.deltaTime (a time of 0 ends on the first
/// frame). On the last frame it sets the end value exactly, sends "onupdate" (ValueTo: with the value),
/// then "oncomplete" to "oncompletetarget" (else the target), and
/// removes itself. A new tween of one kind replaces a running one of the same kind on the target.
/// Keys are compared without case.
/// </summary>
public class iTween : MonoBehaviour
{
	enum Kind
	{
		Move,
		Rotate,
		Scale,
		Value,
	}

	Kind kind;
	Hashtable args;
	float time = 1f;
	float elapsed;
	bool begun;
	bool finished;
	bool isLocal;
	string easeType;
	Vector3 fromVector;
	Vector3 toVector;
	float fromValue;
	float toValue;

	/// <summary>Pairs of key and value; string keys are lower-cased.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args == null) return table;
		if (args.Length % 2 != 0) Debug.LogError("iTween Error: Hash requires an even number of arguments!");
		for (int i = 0; i + 1 < args.Length; i += 2) table[Key(args[i])] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args);
	}

	static object Key(object key)
	{
		string s = key as string;
		return s != null ? s.ToLowerInvariant() : key;
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null) return;
		Hashtable clean = new Hashtable();
		if (args != null)
			foreach (DictionaryEntry e in args) clean[Key(e.Key)] = e.Value;

		foreach (iTween other in target.GetComponentsInChildren<iTween>(true))
		{
			if (other.gameObject != target || other.kind != kind || other.finished) continue;
			other.finished = true;
			other.enabled = false;
			Destroy(other);
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = clean;
		tween.time = clean.Contains("time") ? ToFloat(clean["time"]) : 1f;
		tween.isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
		tween.easeType = clean.Contains("easetype") && clean["easetype"] != null ? clean["easetype"].ToString() : "easeOutExpo";
	}

	static float ToFloat(object value)
	{
		return Convert.ToSingle(value);
	}

	void Update()
	{
		if (finished || args == null) return;
		elapsed += Time.deltaTime;
		if (!begun)
		{
			begun = true;
			Begin();
		}
		if (time <= 0f || elapsed >= time)
		{
			Complete();
			return;
		}
		Apply(Ease(easeType, elapsed / time), false);
		SendUpdate();
	}

	/// <summary>Takes the start value now and works out the end value.</summary>
	void Begin()
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
				fromVector = isLocal ? t.localPosition : t.position;
				toVector = TargetVector("position", fromVector);
				break;
			case Kind.Rotate:
				fromVector = t.localEulerAngles;
				toVector = TargetVector("rotation", fromVector);
				break;
			case Kind.Scale:
				fromVector = t.localScale;
				toVector = TargetVector("scale", fromVector);
				break;
			case Kind.Value:
				fromValue = args.Contains("from") ? ToFloat(args["from"]) : 0f;
				toValue = args.Contains("to") ? ToFloat(args["to"]) : 0f;
				break;
		}
	}

	/// <summary>The vector key, else x/y/z over the start value.</summary>
	Vector3 TargetVector(string key, Vector3 start)
	{
		Vector3 v = start;
		object value = args[key];
		if (value is Vector3) v = (Vector3)value;
		if (args.Contains("x")) v.x = ToFloat(args["x"]);
		if (args.Contains("y")) v.y = ToFloat(args["y"]);
		if (args.Contains("z")) v.z = ToFloat(args["z"]);
		return v;
	}

	void Apply(float f, bool last)
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
			{
				Vector3 v = last ? toVector : fromVector + (toVector - fromVector) * f;
				if (isLocal) t.localPosition = v;
				else t.position = v;
				break;
			}
			case Kind.Rotate:
			{
				Vector3 v = toVector;
				if (!last)
					v = new Vector3(
						fromVector.x + DeltaAngle(fromVector.x, toVector.x) * f,
						fromVector.y + DeltaAngle(fromVector.y, toVector.y) * f,
						fromVector.z + DeltaAngle(fromVector.z, toVector.z) * f);
				t.localEulerAngles = v;
				break;
			}
			case Kind.Scale:
				t.localScale = last ? toVector : fromVector + (toVector - fromVector) * f;
				break;
			case Kind.Value:
				currentValue = last ? toValue : fromValue + (toValue - fromValue) * f;
				break;
		}
	}

	float currentValue;

	/// <summary>The shortest turn from a to b in degrees, between -180 and 180.</summary>
	static float DeltaAngle(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	void Complete()
	{
		finished = true;
		Apply(1f, true);
		SendUpdate();
		Callback("oncomplete", "oncompletetarget");
		Destroy(this);
	}

	void SendUpdate()
	{
		if (kind == Kind.Value)
		{
			string method = args["onupdate"] as string;
			if (string.IsNullOrEmpty(method)) return;
			GameObject target = args["onupdatetarget"] as GameObject;
			if (target == null) target = gameObject;
			target.SendMessage(method, currentValue);
		}
		else Callback("onupdate", "onupdatetarget");
	}

	void Callback(string methodKey, string targetKey)
	{
		string method = args[methodKey] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[targetKey] as GameObject;
		if (target == null) target = gameObject;
		if (target == null) return;
		target.SendMessage(method);
	}

	/// <summary>Progress 0..1 to eased progress: easeInBack, easeOutBack, else iTween's default easeOutExpo.</summary>
	static float Ease(string name, float t)
	{
		const float s = 1.70158f;
		switch (name == null ? "" : name.ToLowerInvariant())
		{
			case "easeinback":
				return t * t * ((s + 1f) * t - s);
			case "easeoutback":
			{
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			}
			default:
				return 1f - (float)Math.Pow(2.0, -10.0 * t);
		}
	}
}
