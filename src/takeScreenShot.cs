/*
 * Saves a screenshot when the configured key or H is pressed, named with the product name, the
 * window resolution and a running counter.
 */
using UnityEngine;

public class takeScreenShot : MonoBehaviour
{
	string resolution;

	public KeyCode key = KeyCode.G;

	void Start()
	{
	}

	void Update()
	{
		//点按一下，就会按当前游戏窗口的分辨率截一次图，保存在Project文件夹下。产生的图片名称后面有截图时的分辨率。

		if (Input.GetKeyDown(key))
		{
			resolution = Screen.width + "X" + Screen.height;
			// Supersize 1 captures at window resolution. The H branch passes 5, giving five times
			// that size, while its name still records the window size. The counter lives in
			// PlayerPrefs, so numbers continue across sessions.
			ScreenCapture.CaptureScreenshot(Application.productName + "_ScreenShot-" + resolution + "-" + PlayerPrefs.GetInt("number", 0) + ".png", 1);
			PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number", 0) + 1);
		}

		if (Input.GetKeyDown(KeyCode.H))
		{
			resolution = Screen.width + "X" + Screen.height;
			ScreenCapture.CaptureScreenshot(Application.productName + "_HIGH_ScreenShot-" + resolution + "-" + PlayerPrefs.GetInt("number", 0) + ".png", 5);
			PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number", 0) + 1);
		}
	}
}
