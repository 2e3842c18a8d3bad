/*
 * Handles the car showcase controls: Escape quits, the engine starts and stops with sound and
 * smoke, headlight emission is toggled on the body materials, and each door is toggled through its
 * Drzwi component. Zrzut and didCompleteRewardedVideo play a sound and hide the game GUI for half
 * a second.
 */
using System;
using System.Collections;
using UnityEngine;

public class Main : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the start-up sound, 1 the clip played while the engine runs, and 2 the sound for
	/// Zrzut, so the array needs at least three clips.
	/// </summary>
	public AudioClip[] dzwieki;

	public GameObject gameGUI;

	public Material lampyPrzod;

	public GameObject lampyObj;

	public GameObject lampaLewa;

	public GameObject lampaPrawa;

	public GameObject dym;

	public MeshRenderer karoseria;

	public MeshRenderer akcTyl;

	public Drzwi drzwiLewe;

	public Drzwi drzwiPrawe;

	private AudioSource myAudio;

	private bool bylaReklama;

	private bool silnik;

	private bool lampy;

	private void Awake()
	{
		myAudio = GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
		if (UnityEngine.Random.Range(0, 10) < 5 && !bylaReklama)
		{
			bylaReklama = true;
		}
	}

	public void Silnik()
	{
		StartCoroutine("SilnikStart");
	}

	/// <summary>
	/// If the engine is running, this stops audio and smoke at once. Otherwise it plays the start
	/// sound, waits one second, then plays the running clip and shows smoke. silnik becomes true
	/// only after that wait, so a second call within the second starts another sequence.
	/// </summary>
	private IEnumerator SilnikStart()
	{
		if (silnik)
		{
			myAudio.Stop();
			silnik = false;
			dym.SetActive(false);
			yield break;
		}
		myAudio.PlayOneShot(dzwieki[0]);
		yield return new WaitForSeconds(1f);
		myAudio.clip = dzwieki[1];
		myAudio.Play();
		dym.SetActive(true);
		silnik = true;
	}

	public void Swiatla()
	{
		if (lampy)
		{
			lampy = false;
			// Renderer.materials returns per-renderer instances, which is why the match needs the
			// " (Instance)" suffix; only that headlight material has its _EMISSION keyword
			// changed.
			Material[] materials = karoseria.materials;
			for (int i = 0; i < materials.Length; i++)
			{
				Material material = materials[i];
				Debug.Log(material.name);
				if (material.name == "lampy_przod (Instance)")
				{
					Debug.Log("mam");
					material.DisableKeyword("_EMISSION");
				}
			}
			// Refreshes global illumination so the emission change also shows in the scene
			// lighting.
			karoseria.UpdateGIMaterials();
			DynamicGI.UpdateEnvironment();
			return;
		}
		lampy = true;
		Material[] materials2 = karoseria.materials;
		for (int j = 0; j < materials2.Length; j++)
		{
			Material material2 = materials2[j];
			Debug.Log(material2.name);
			if (material2.name == "lampy_przod (Instance)")
			{
				Debug.Log("mam");
				material2.EnableKeyword("_EMISSION");
			}
		}
		karoseria.UpdateGIMaterials();
		DynamicGI.UpdateEnvironment();
	}

	public void LeweDrzwi()
	{
		drzwiLewe.Zmiana();
	}

	public void PraweDrzwi()
	{
		drzwiPrawe.Zmiana();
	}

	public void Zrzut()
	{
		myAudio.PlayOneShot(dzwieki[2]);
		gameGUI.SetActive(false);
		Debug.Log("zrzut");
		StartCoroutine("koniecZrzutu");
	}

	private void didCompleteRewardedVideo()
	{
		myAudio.PlayOneShot(dzwieki[2]);
		gameGUI.SetActive(false);
		StartCoroutine("koniecZrzutu");
	}

	/// <summary>
	/// Turns the GUI back on 0.5 s after Zrzut or the rewarded-video handler hid it.
	/// </summary>
	public IEnumerator koniecZrzutu()
	{
		yield return new WaitForSeconds(0.5f);
		gameGUI.SetActive(true);
	}
}
