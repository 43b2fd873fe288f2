/*
 * On start, plays a full-screen movie with hidden controls and then loads the "menu" scene
 * synchronously. A second path, StartAnotherScene, loads a scene asynchronously and polls it every
 * frame, turning scene activation on once progress reaches 0.9.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class VideoManagerScript : MonoBehaviour
{
    public AsyncOperation async;
    public GameObject loadingPanel;
    public GameObject loadingBar;
    public Text loadingText;
    public RectTransform loadingbarImage;

    private void Start()
    {
        StartCoroutine(LaunchLoadingAndroid());
    }

    IEnumerator LaunchLoadingAndroid()
    {
        Handheld.PlayFullScreenMovie("LogoFFD1080.mp4", Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
        yield return new WaitForEndOfFrame();
        SceneManager.LoadScene("menu");
    }

    private void ShowLoading()
    {
        StartCoroutine(StartAnotherScene("menu"));
    }
    public IEnumerator StartAnotherScene(string sceneName)
    {
        async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        while (!async.isDone)
        {
            yield return async.isDone;
            // Unity stops an async load at 0.9 while allowSceneActivation is false, so setting it
            // true lets the load finish and isDone become true.
            if (async.progress >= 0.9f)
            {
                if (!async.allowSceneActivation)
                    async.allowSceneActivation = true;
            }
        }
    }
}
