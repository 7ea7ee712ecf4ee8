using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
       
        // Loads build index 1 at once, so build settings must contain it.
        SceneManager.LoadScene(1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
