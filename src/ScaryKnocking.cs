/*
 * Every interval seconds, starting one interval after Start, plays one randomly chosen child audio
 * source, never repeating one until all have had a turn. A chosen source on an inactive object is
 * skipped but still counts as used. When the pool empties, the used list is moved back and a pick
 * is made at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScaryKnocking : MonoBehaviour
{
	public float interval = 60f;

	private List<AudioSource> aus = new List<AudioSource>();

	private List<AudioSource> usedAus = new List<AudioSource>();

	private void Awake()
	{
		aus.AddRange(GetComponentsInChildren<AudioSource>());
	}

	private void Start()
	{
		InvokeRepeating("PlaySounds", interval, interval);
	}

	private void PlaySounds()
	{
		if (aus.Count > 0)
		{
			int index = Random.Range(0, aus.Count);
			if (aus[index].gameObject.activeSelf)
			{
				aus[index].Play();
			}
			usedAus.Add(aus[index]);
			aus.RemoveAt(index);
		}
		else if (usedAus.Count > 0)
		{
			aus.AddRange(usedAus);
			usedAus.Clear();
			PlaySounds();
		}
	}
}
