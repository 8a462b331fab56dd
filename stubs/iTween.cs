// Stand-in for iTween, the third-party tween library, written from its callers: MoveTo slides an
// object to "x", "y" (z kept) over "time" seconds after "delay", on scaled time, with the easetypes
// the menu uses, and ends exactly on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;
	float x, y, time, delay, elapsed;
	string easetype;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for(int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	//A new tween on an object takes over from the one it had
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.x = Convert.ToSingle(args["x"]);
		tween.y = Convert.ToSingle(args["y"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.delay = Convert.ToSingle(args["delay"]);
		tween.easetype = (string)args["easetype"];
		tween.elapsed = 0;
	}

	void Update()
	{
		if(elapsed >= delay + time)
			return;
		elapsed += Time.deltaTime;
		if(elapsed < delay)
			return;
		float done = (elapsed - delay) / time;
		float eased = done < 1 ? Ease(done) : 1;
		transform.position = new Vector3(from.x + (x - from.x) * eased, from.y + (y - from.y) * eased, from.z);
	}

	//Share of the way covered, from 0 at the start to 1 at the end
	float Ease(float done)
	{
		switch(easetype)
		{
			case "easeOutExpo":
				return 1 - (float)Math.Pow(2, -10 * done);
			case "easeInOutExpo":
				return done < 0.5f ? (float)Math.Pow(2, 20 * done - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * done) / 2;
			case "spring":
				//Overshoots the target and settles back on it
				return 1 - (float)(Math.Cos(done * 2.5 * Math.PI) * (1 - done) * (1 - done));
			default:
				return done;
		}
	}
}
