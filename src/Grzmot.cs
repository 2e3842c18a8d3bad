/*
 * Plays the attached AudioSource whenever Skok is called.
 */
using UnityEngine;

public class Grzmot : MonoBehaviour {

	private AudioSource myAudio;

  void Awake()
  {
    myAudio = GetComponent<AudioSource>();
  }

  public void Skok()
  {
    myAudio.Play();
  }

}
