// Stand-in for the iTween tweening asset: a tween is an iTween component on the target object that
// changes its position, scale, rotation, a plain value or the camera fade over scaled game time,
// after its delay, eased, looping or ping-ponging as asked, and ends exactly on the target value.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// This stub has only these seven ease types; iTween itself has many more, such as easeInQuad.
	/// </summary>
	public enum EaseType { linear, easeInBack, easeOutBack, easeInElastic, easeOutElastic, easeInOutCirc, easeInOutQuint }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, MoveBy, Scale, Rotate, Value, Fade }

	const string CameraFadeName = "iTween Camera Fade";

	static GameObject cameraFade;

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	float runTime;
	/// <summary>
	/// The default ease here is linear, while iTween defaults to easeOutExpo.
	/// </summary>
	EaseType easeType = EaseType.linear;
	LoopType loopType = LoopType.none;
	bool isLocal;
	bool started;

	Vector3 fromVec;
	Vector3 toVec;
	float fromVal;
	float toVal;
	bool intValues;
	string onUpdate;
	GameObject onUpdateTarget;
	Image fadeImage;

	#region Public API

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd trailing argument is silently dropped here; iTween's Hash logs an error and
		// returns null when the count is odd.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i].ToString().ToLower()] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveBy);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	/// <summary>
	/// Makes the fade overlay once per scene: a black Image whose alpha is the fade amount.
	/// </summary>
	public static void CameraFadeAdd(Texture2D texture)
	{
		// The texture argument is ignored and the overlay is always black, whereas iTween's
		// CameraFadeAdd uses the given texture.
		if (cameraFade)
		{
			return;
		}
		cameraFade = new GameObject(CameraFadeName);
		Image image = cameraFade.AddComponent<Image>();
		image.color = new Color(0f, 0f, 0f, 0f);
	}

	public static void CameraFadeTo(float amount, float time)
	{
		Launch(cameraFade, Hash("alpha", amount, "time", time), Kind.Fade);
	}

	#endregion

	#region Tween life

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (kind != Kind.Value)
		{
			StopSameKind(target, kind);
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// Only an EaseType value is read here; iTween also accepts the ease type as a string.
		if (args["easetype"] is EaseType)
		{
			tween.easeType = (EaseType)args["easetype"];
		}
		if (args["looptype"] is LoopType)
		{
			tween.loopType = (LoopType)args["looptype"];
		}
		tween.isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
	}

	/// <summary>
	/// A newer tween of the same kind replaces the ones running on the object.
	/// </summary>
	static void StopSameKind(GameObject target, Kind kind)
	{
		foreach (iTween other in target.GetComponents<iTween>())
		{
			if (Group(other.kind) == Group(kind))
			{
				Destroy(other);
			}
		}
	}

	static Kind Group(Kind kind)
	{
		return kind == Kind.MoveBy ? Kind.Move : kind;
	}

	void Update()
	{
		runTime += Time.deltaTime;
		if (runTime < delay)
		{
			return;
		}
		if (!started)
		{
			Begin();
			started = true;
		}

		float t = runTime - delay;
		if (time <= 0f || (loopType == LoopType.none && t >= time))
		{
			Finish();
			return;
		}

		float percent;
		if (loopType == LoopType.pingPong)
		{
			float cycle = t % (2f * time);
			percent = cycle <= time ? cycle / time : 2f - cycle / time;
		}
		else
		{
			percent = (t % time) / time;
		}
		Apply(Ease(easeType, percent));
	}

	/// <summary>
	/// Reads the start values when the delay is over, as the target may have moved meanwhile.
	/// </summary>
	void Begin()
	{
		Transform tr = transform;
		switch (kind)
		{
		case Kind.Move:
			fromVec = isLocal ? tr.localPosition : tr.position;
			toVec = args.Contains("position") ? (Vector3)args["position"] : fromVec;
			toVec = new Vector3(
				args.Contains("x") ? Convert.ToSingle(args["x"]) : toVec.x,
				args.Contains("y") ? Convert.ToSingle(args["y"]) : toVec.y,
				args.Contains("z") ? Convert.ToSingle(args["z"]) : toVec.z);
			break;
		case Kind.MoveBy:
			fromVec = isLocal ? tr.localPosition : tr.position;
			toVec = fromVec + AxisValues(1f);
			break;
		case Kind.Scale:
			fromVec = tr.localScale;
			toVec = args.Contains("scale") ? (Vector3)args["scale"] : fromVec;
			break;
		case Kind.Rotate:
			fromVec = tr.localEulerAngles;
			toVec = fromVec + AxisValues(360f);
			break;
		case Kind.Value:
			fromVal = args.Contains("from") ? Convert.ToSingle(args["from"]) : 0f;
			toVal = args.Contains("to") ? Convert.ToSingle(args["to"]) : 0f;
			intValues = args["from"] is int && args["to"] is int;
			onUpdate = args["onupdate"] as string;
			onUpdateTarget = args.Contains("onupdatetarget") ? args["onupdatetarget"] as GameObject : gameObject;
			break;
		case Kind.Fade:
			fadeImage = GetComponent<Image>();
			fromVal = fadeImage ? fadeImage.color.a : 0f;
			toVal = Convert.ToSingle(args["alpha"]);
			break;
		}
	}

	Vector3 AxisValues(float unit)
	{
		return new Vector3(
			args.Contains("x") ? Convert.ToSingle(args["x"]) * unit : 0f,
			args.Contains("y") ? Convert.ToSingle(args["y"]) * unit : 0f,
			args.Contains("z") ? Convert.ToSingle(args["z"]) * unit : 0f);
	}

	void Apply(float eased)
	{
		if (kind == Kind.Value || kind == Kind.Fade)
		{
			SetValue(fromVal + (toVal - fromVal) * eased);
		}
		else
		{
			SetVector(Vector3.LerpUnclamped(fromVec, toVec, eased));
		}
	}

	/// <summary>
	/// Sets exactly the target value and removes the tween.
	/// </summary>
	void Finish()
	{
		if (kind == Kind.Value || kind == Kind.Fade)
		{
			SetValue(toVal);
		}
		else
		{
			SetVector(toVec);
		}
		Destroy(this);
	}

	void SetVector(Vector3 v)
	{
		Transform tr = transform;
		switch (kind)
		{
		case Kind.Move:
		case Kind.MoveBy:
			if (isLocal)
			{
				tr.localPosition = v;
			}
			else
			{
				tr.position = v;
			}
			break;
		case Kind.Scale:
			tr.localScale = v;
			break;
		case Kind.Rotate:
			tr.localEulerAngles = v;
			break;
		}
	}

	void SetValue(float v)
	{
		if (kind == Kind.Fade)
		{
			if (fadeImage)
			{
				Color c = fadeImage.color;
				fadeImage.color = new Color(c.r, c.g, c.b, v);
			}
			return;
		}
		if (string.IsNullOrEmpty(onUpdate) || !onUpdateTarget)
		{
			return;
		}
		if (intValues)
		{
			onUpdateTarget.SendMessage(onUpdate, Mathf.RoundToInt(v));
		}
		else
		{
			onUpdateTarget.SendMessage(onUpdate, v);
		}
	}

	#endregion

	#region Easing

	/// <summary>
	/// Penner's easing curves on 0..1: 0 at the start, 1 at the end.
	/// </summary>
	static float Ease(EaseType type, float t)
	{
		const float back = 1.70158f;
		float elastic = 2f * Mathf.PI / 3f;
		switch (type)
		{
		case EaseType.easeInBack:
			return (back + 1f) * t * t * t - back * t * t;
		case EaseType.easeOutBack:
			float u = t - 1f;
			return 1f + (back + 1f) * u * u * u + back * u * u;
		case EaseType.easeInElastic:
			if (t <= 0f || t >= 1f)
			{
				return t <= 0f ? 0f : 1f;
			}
			return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * elastic);
		case EaseType.easeOutElastic:
			if (t <= 0f || t >= 1f)
			{
				return t <= 0f ? 0f : 1f;
			}
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * elastic) + 1f;
		case EaseType.easeInOutCirc:
			if (t < 0.5f)
			{
				return (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f;
			}
			float c = -2f * t + 2f;
			return (Mathf.Sqrt(1f - c * c) + 1f) / 2f;
		case EaseType.easeInOutQuint:
			if (t < 0.5f)
			{
				return 16f * t * t * t * t * t;
			}
			return 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
		default:
			return t;
		}
	}

	#endregion
}
