/*
 * Plays FinalSound on start and loads the previous build index while Escape is held. AddMask plays
 * eatingsound and clones EatMask at points inside a fixed rectangle.
 */
using UnityEngine;
using DG.Tweening;

public class FinalScene : MonoBehaviour
{
    void Start()
    {
        GameObject.Find("FinalSound").GetComponent<AudioSource>().Play();
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }
    public void AddMask(float x, float y)
    {
        Debug.Log("Rect Start");
        // The bounds are exclusive: x must lie in (-4.76, 1) and y in (-3.75, 3.4), so (0, 0) gets
        // a mask but (1, 0) does not.
        if (x < 1 && x > -4.76f && y < 3.4f && y > -3.75f)
        {
            GameObject.Find("eatingsound").GetComponent<AudioSource>().Play();
            Instantiate(GameObject.Find("EatMask"), new Vector3(x, y, 0), Quaternion.identity);
            Debug.Log("In To The Rect Start");
        }
        Debug.Log("Rect End");
    }

    void Home() { Application.LoadLevel(0); }
    void Rate() { Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.pasta.maker"); }

    void Replay() { Application.LoadLevel(1); }
}
