/*
 * Caches the sibling AudioSource in Awake and plays it whenever playClip is called.
 */
using UnityEngine;

public class GUIAudio : MonoBehaviour
{
	private AudioSource myAudio;

	private void Awake()
	{
		myAudio = gameObject.GetComponent<AudioSource>();
	}

	public void playClip(AudioClip clip)
	{
		myAudio.Play();
	}
}
