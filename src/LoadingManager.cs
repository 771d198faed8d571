/*
 * Waits for the splash screen to end and a two-second fade, then loads the next scene
 * asynchronously while a slider shows its progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingManager : MonoBehaviour {
	public string _NextLoadLevel = "Game2";

	public UISlider _LoadingBar;
    public TweenAlpha tweenAlpha;

    private bool isStart;
	// Use this for initialization
	void Awake () {
        isStart = false;
	}
	
	void Start () {
		if(!isStart)
		{
			StartCoroutine("NextLoadLevel");
		}
	}
	
	
	IEnumerator NextLoadLevel()
	{
		isStart = true;
		// Polls once per frame until the splash screen is gone.
		while(true)
		{
			if(!Application.isShowingSplashScreen)
				break;
			yield return null;
		}
		tweenAlpha.enabled = true;
		yield return new WaitForSeconds(2);
		AsyncOperation async = SceneManager.LoadSceneAsync (_NextLoadLevel); 
		
		
		// The loop exits as soon as isDone is true, so the bar is set to full afterwards.
		while (! async.isDone) { 
			_LoadingBar.value = async.progress;
			yield return true; 
		} 
		_LoadingBar.value = 1;
	}
}
