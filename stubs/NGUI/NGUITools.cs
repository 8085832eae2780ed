// Stand-in for the NGUI plug-in's NGUITools helpers used by the game.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	static AudioListener mListener;

	// Plays the clip once through an AudioSource on the scene's AudioListener (added to a camera if none).
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (clip == null || volume <= 0.01f) return null;
		if (mListener == null || !mListener.enabled || !mListener.gameObject.activeInHierarchy)
		{
			mListener = null;
			foreach (Object o in Object.FindObjectsOfType(typeof(AudioListener)))
			{
				AudioListener l = o as AudioListener;
				if (l != null && l.enabled && l.gameObject.activeInHierarchy) { mListener = l; break; }
			}
			if (mListener == null)
			{
				Object[] cams = Object.FindObjectsOfType(typeof(Camera));
				if (cams.Length > 0) mListener = ((Camera)cams[0]).gameObject.AddComponent<AudioListener>();
			}
		}
		if (mListener == null) return null;
		AudioSource source = mListener.GetComponent<AudioSource>();
		if (source == null) source = mListener.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, volume);
		return source;
	}

	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : Random.Range(min, max + 1);
	}

	public static T[] FindActive<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (Object o in Object.FindObjectsOfType(typeof(T)))
		{
			T c = o as T;
			if (c != null && c.gameObject.activeInHierarchy) list.Add(c);
		}
		return list.ToArray();
	}
}
