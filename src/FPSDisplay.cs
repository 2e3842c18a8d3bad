using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime;

	private void Update()
	{
		// Moving average with weight 0.1 smooths the frame time. Unscaled time keeps it correct
		// while the game is paused.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}

	private void OnGUI()
	{
		int width = Screen.width;

		int height = Screen.height;

        // Ustawiamy  FPS i jego parametry wyświetlania (pasek, kolor, czcionka) w poprawieniu zmiennej GUIStyle
        GUIStyle style = new GUIStyle();

        // Integer math: on a 1920 px tall screen, the band and the font are 48 px.
        Rect position = new Rect(0f, 0f, width, height * 2 / 80);

        style.alignment = TextAnchor.UpperLeft;
		style.fontSize = height * 2 / 80;
		style.normal.textColor = new Color(0f, 0f, 0.5f, 1f);

		float msec = deltaTime * 1000f;

		// Derived from the smoothed frame time, so it lags sudden drops.
		float fps = 1f / deltaTime;

        // Formatowanie tekstu jaki ma być prezentowany jako wcześniej zdefiniowane dane.
        string text = $"{msec:0.0} ms ({fps:0.} fps)";

        GUI.Label(position, text, style);
    }
}
