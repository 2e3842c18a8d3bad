/*
 * Draws a full-screen texture in OnGUI each frame with an alpha that moves toward 1 (fade out) or
 * 0 (fade in) at fadeSpeed per second, clamped to that range. Alpha starts at 1 and direction at
 * -1, so each scene opens covered and fades in; sceneLoaded also sets fade-in after a load.
 * Callers start a fade-out with BeginFade(1).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
//--------------------------------------------------------------------------------------//

public class Fading : MonoBehaviour
{

  public Texture2D fadeOutTexture;
  public float fadeSpeed = 0.8f;
  private int drawDepth = -1000;
  private float alpha = 1f;
  private int fadeDir = -1;
  //--------------------------------------------------------------------------------------//
  private void OnEnable()
  {
    SceneManager.sceneLoaded += SceneLoaded;
  }
  //--------------------------------------------------------------------------------------//
  void OnDisable()
  {
    SceneManager.sceneLoaded -= SceneLoaded;
  }
  //--------------------------------------------------------------------------------------//
  void OnGUI()
  {
    alpha += fadeDir * fadeSpeed * Time.deltaTime;
    alpha = Mathf.Clamp01(alpha);

    GUI.color = new Color(GUI.color.r,
                          GUI.color.g,
                          GUI.color.b,
                          alpha);
    GUI.depth = drawDepth;
    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
  }
  //--------------------------------------------------------------------------------------//
  public float BeginFade(int direction)
  {
    // Returns fadeSpeed as the seconds callers wait; a full pass from 0 to 1 takes 1/fadeSpeed,
    // 1.25 s at 0.8.
    fadeDir = direction;
    return fadeSpeed;
  }
  //--------------------------------------------------------------------------------------//
  private void SceneLoaded(Scene scene, LoadSceneMode mode)
  {
    BeginFade(-1);
  }
}
