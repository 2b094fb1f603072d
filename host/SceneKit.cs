// Small helpers that keep the scene builders short: objects, blank widgets, buttons and paths.
using System.Collections.Generic;
using UnityEngine;

static class SceneKit
{
	/// <summary>
	/// The parent is set without keeping world position, so position is local to the parent; the
	/// layer is always assigned, 0 by default.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = null, int layer = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = position;
		if (tag != null) go.tag = tag;
		go.layer = layer;
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

	/// <summary>
	/// Returns the same object so it can end a chain of calls.
	/// </summary>
	public static GameObject Inactive(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static UILabel Label(string name, Transform parent, string text = null)
	{
		UILabel label = Make(name, parent).Add<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, Transform parent, string spriteName = null)
	{
		UISprite sprite = Make(name, parent).Add<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A clickable NGUI button: a BoxCollider, child 0 its sprite, child 1 its label.</summary>
	public static GameObject Button<T>(string name, Transform parent, string text = null) where T : Component
	{
		// Children are made in order, sprite then label, which gives the child 0 and child 1
		// layout; the sprite name button is the one HostPlayer.Screen leaves out of its sprite
		// list.
		GameObject go = Make(name, parent);
		go.Add<BoxCollider>();
		Sprite("Background", go.transform, "button");
		Label("Label", go.transform, text);
		go.Add<T>();
		return go;
	}

	public static iTweenPath Path(string name, Transform parent, params Vector3[] nodes)
	{
		// The object is named Path_ plus the name, while pathName keeps the bare name; the nodes
		// are copied into a new list.
		iTweenPath path = Make("Path_" + name, parent).Add<iTweenPath>();
		path.pathName = name;
		path.nodes = new List<Vector3>(nodes);
		return path;
	}

	public static Animation Clips(this GameObject go, WrapMode mode, params string[] names)
	{
		// An existing Animation is reused, so repeated calls add clips to one component, each
		// under its own name with the given wrap mode.
		Animation anim = go.GetComponent<Animation>() ?? go.Add<Animation>();
		foreach (string n in names)
		{
			AnimationClip clip = new AnimationClip { name = n, wrapMode = mode };
			anim.AddClip(clip, n);
		}
		return anim;
	}
}
