/*
 * Fades the logo in, holds it for one second, fades it out, then loads the Main scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LogoManager : MonoBehaviour {

	public UITexture	_LogoBackGround;
	public UITexture _Logo;
	// Use this for initialization
	void Start () {
		StartCoroutine (PlayLogo ());
	}

	IEnumerator PlayLogo()
	{
		float temp_alpha = 0;

		while(true)
		{
			// Alpha rises by 2 per second, so each fade takes about half a second; at 60 fps that
			// is roughly 30 frames.
			temp_alpha += Time.smoothDeltaTime * 2f;
			_Logo.alpha = temp_alpha;

			if (temp_alpha >= 1) {
				_Logo.alpha = 1;
				break;
			}
			yield return null;
		}

		yield return new WaitForSeconds (1);
		while(true)
		{
			temp_alpha -= Time.smoothDeltaTime * 2f;
			_Logo.alpha = temp_alpha;

			if (temp_alpha <= 0) {
				break;
			}
			yield return null;
		}

		SceneManager.LoadScene ("Main");
	}
}
