/*
 * Plays a splash: the texture starts invisible, fades in, pauses, fades out, then loads scene
 * index nextscene, with Start waiting on each fade coroutine in turn.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class splashscreen : MonoBehaviour
{
	public GUITexture guiObject;
	public float fadeTime;
	public int nextscene;
	public splashscreen()
	{
		fadeTime = 1f;
		nextscene = 1;
	}
	public virtual IEnumerator Start()
	{
		Color color = guiObject.color;
		color.a = 0;
		guiObject.color = color;
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine_Auto(FadeGUITexture(guiObject, fadeTime, Fade.In));
		yield return new WaitForSeconds(0.25f);
		yield return StartCoroutine_Auto(FadeGUITexture(guiObject, fadeTime, Fade.Out));
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(nextscene);
	}
	public virtual IEnumerator FadeGUITexture(GUITexture guiObject, float timer, Fade fadeType)
	{
		float start = ((fadeType != Fade.In) ? 1f : 0);
		float end = ((fadeType != Fade.In) ? 0 : 1f);
		float i = 0;
		float step = 1f / timer;
		while (i < 1f)
		{
			i += step * Time.deltaTime;
			Color color = guiObject.color;
			// The 0.5 factor caps a fade-in at half opacity; Lerp clamps i, so overshooting 1 on
			// the last frame still ends at exactly 0.5 or 0.
			color.a = Mathf.Lerp(start, end, i) * 0.5f;
			guiObject.color = color;
			yield return null;
		}
	}
	public virtual void Main()
	{
	}
}
