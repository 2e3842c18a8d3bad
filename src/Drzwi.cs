/*
 * Toggles a door Animator's "otwarte" bool on each Zmiana call, playing the attached AudioSource
 * either way.
 */
using UnityEngine;

public class Drzwi : MonoBehaviour
{

  private Animator anim;
  private AudioSource myAudio;

  private void Awake()
  {
    anim = GetComponent<Animator>();
    myAudio = GetComponent<AudioSource>();
  }

  public void Zmiana()
  {
    if (!anim.GetBool("otwarte"))
    {
      anim.SetBool("otwarte", true);
      myAudio.Play();
    }
    else
    {
      anim.SetBool("otwarte", false);
      myAudio.Play();
    }
  }

}
