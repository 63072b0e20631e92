// Stand-in for iTween (tweens): FadeTo and ValueTo, as the app calls them. A tween is a behaviour on its
// object that runs each frame until it ends. A new fade on an object replaces its running one, unless
// it asks for the same (UpdatePinPopups asks each frame, and its fade must go on to the end).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	bool fade;
	bool begun;
	float elapsed;
	float fromAlpha;

	// Fades the alpha of the object's GUITexture or GUIText (easeinquad).
	public static void FadeTo(GameObject target, Hashtable args)
	{
		foreach (iTween running in target.GetComponents(typeof(iTween)))
		{
			if (!running.fade)
				continue;
			if (Same(running.args, args))
				return;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.fade = true;
	}

	// Sends the method named by onupdate to the object each frame with the current value, the "to" value last.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
			return false;
		foreach (DictionaryEntry entry in b)
		{
			if (!a.ContainsKey(entry.Key) || !Equals(a[entry.Key], entry.Value))
				return false;
		}
		return true;
	}

	float Number(string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
	}

	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay");
		if (elapsed < delay)
			return;
		float time = Number("time");
		float t = time > 0 ? Math.Min((elapsed - delay) / time, 1) : 1;
		if (fade)
		{
			GUITexture texture = guiTexture;
			GUIText text = guiText;
			if (!begun)
				fromAlpha = texture != null ? texture.color.a : text != null ? text.color.a : 0;
			float alpha = t < 1 ? fromAlpha + (Number("alpha") - fromAlpha) * t * t : Number("alpha");
			if (texture != null)
				texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, alpha);
			else if (text != null)
				text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
		}
		else
		{
			Vector2 from = (Vector2)args["from"];
			Vector2 to = (Vector2)args["to"];
			gameObject.SendMessage((string)args["onupdate"], t < 1 ? new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t) : to);
		}
		begun = true;
		if (t >= 1)
			Destroy(this);
	}
}
