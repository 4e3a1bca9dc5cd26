// Stand-in for iTween, the tweening library: MoveTo places the object at once where the tween
// would end and then sends its "oncomplete" message.
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		p.x = args.ContainsKey("x") ? System.Convert.ToSingle(args["x"]) : p.x;
		p.y = args.ContainsKey("y") ? System.Convert.ToSingle(args["y"]) : p.y;
		p.z = args.ContainsKey("z") ? System.Convert.ToSingle(args["z"]) : p.z;
		target.transform.position = p;
		if (args.ContainsKey("oncomplete")) {
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
			receiver.SendMessage((string)args["oncomplete"]);
		}
	}
}
