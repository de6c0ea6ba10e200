// Stand-in for iTween, the tween library: MoveBy and ScaleTo, linear, over game time after a delay,
// driven by the engine stand-in's frames as a component on the target; then oncomplete is sent.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeInOutBack }

	Hashtable args;
	bool scale, begun;
	float elapsed, done;
	Vector3 from, change;

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args){
		Begin(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args){
		Begin(target, args, true);
	}

	static void Begin(GameObject target, Hashtable args, bool scale){
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
	}

	// Numbers come as float or double.
	float Number(string key, float otherwise){
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update(){
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if(elapsed < delay)
			return;
		if(!begun){
			// A scale goes from where it is when the delay ends to x/y/z; a move goes by x/y/z.
			begun = true;
			from = transform.localScale;
			change = scale
				? new Vector3(Number("x", from.x) - from.x, Number("y", from.y) - from.y, Number("z", from.z) - from.z)
				: new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
		}
		float part = Math.Min(1, (elapsed - delay) / Number("time", 1));
		if(scale)
			transform.localScale = Step(from, part);
		else
			transform.localPosition = Step(transform.localPosition, part - done);
		done = part;
		if(part < 1)
			return;

		Destroy(this);
		if(args.Contains("oncomplete"))
			((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
	}

	Vector3 Step(Vector3 start, float part){
		return new Vector3(start.x + change.x * part, start.y + change.y * part, start.z + change.z * part);
	}
}
