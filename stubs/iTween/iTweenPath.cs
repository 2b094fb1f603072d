// Stand-in for iTween's iTweenPath: a component holding a path's name and nodes; GetPath finds
// an enabled path by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly List<iTweenPath> paths = new List<iTweenPath>();
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() { paths.Add(this); }
	void OnDisable() { paths.Remove(this); }

	public static Vector3[] GetPath(string requestedName)
	{
		paths.RemoveAll(p => p == null);
		foreach (iTweenPath p in paths)
		{
			if (p.pathName == requestedName) return p.nodes.ToArray();
		}
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
