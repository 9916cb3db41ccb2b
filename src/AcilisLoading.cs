/*
 * Starts loading scene index 1 asynchronously and spins the loading image every frame until that
 * load finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class AcilisLoading : MonoBehaviour {

    public Image loadingImage;

    // Use this for initialization
    void Start()
    {
        AsyncOperation async = Application.LoadLevelAsync(1);

        StartCoroutine(LoadingLevel(async));
    }

    IEnumerator LoadingLevel(AsyncOperation async)
    {
        while (!async.isDone)
        {
            // Turns 100 degrees per second around Z, scaled by frame time so frame rate doesn't
            // change the speed.
            loadingImage.rectTransform.Rotate(Vector3.forward * Time.deltaTime * 100f);
            yield return null;   
        }      
    }
}
