using UnityEngine.SceneManagement;
using UnityEngine;

public class LiveObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Survives scene loads so Escape is handled in every scene.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            // In any later scene Escape loads build index 0, and in scene 0 it quits.
            if(SceneManager.GetActiveScene().buildIndex > 0)
            {
                SceneManager.LoadScene(0);
            }
            else
            {
                Application.Quit();
            }
        }
	}
}
