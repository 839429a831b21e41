/*
 * Mixing step: Start slides Mechine into place and requests a rewarded video. Each frame, while
 * GameManager.Instance.b_mixing is true, MixingAnimation advances a timer that shows one of ten
 * mixing frames per second on MixLayer. After ten seconds it finishes the step and shows NextBtn.
 */
using UnityEngine;
using DG.Tweening;

public class Scene3Mixing : MonoBehaviour {
	
    /// <summary>
    /// Needs at least ten sprites; mixing[0] to mixing[9] are shown in order.
    /// </summary>
    public Sprite[] mixing;
    /// <summary>
    /// Seconds spent mixing. It grows only while b_mixing is true and is never reset, so clearing
    /// and setting the flag again resumes from the same time. After completion, setting the flag
    /// again reaches the finishing branch at once.
    /// </summary>
    float time;
	// Use this for initialization
	void Start () {
        GameObject.Find("Mechine").transform.DOLocalMove(new Vector3(2,2,0), 1f);
        ADScript.Instance.ShowRewardedVideo();
	}
	
	// Update is called once per frame
	void Update () 
    {

        MixingAnimation();
    }
    void MixingAnimation()
    {
        if(GameManager.Instance.b_mixing)
        {
            // Adding Time.deltaTime makes the frame sequence take real seconds, whatever the frame
            // rate.
            time += Time.deltaTime;
            Debug.Log(Mathf.CeilToInt(time));
            // The ranges share their end points and the first match wins, so exactly 2.0 shows
            // mixing[1]. For example, time 3.5 fails the first three tests and shows mixing[3].
            if (time < 1)
            {
               
                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[0];
                Debug.Log("Condiation 1");
            }
            else if (time >= 1 && time <= 2)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[1];
                Debug.Log("Condiation 2");
            }

            else if (time >= 2 && time <= 3)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[2];
                Debug.Log("Condiation 2");
            }
            else if (time >= 3 && time <= 4)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[3];
                Debug.Log("Condiation 2");
            }
            else if (time >= 4 && time <= 5)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[4];
                Debug.Log("Condiation 2");
            }
            else if (time >= 5 && time <= 6)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[5];
                
                Debug.Log("Condiation 2");
            }
            else if (time >= 6 && time <= 7)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[6];
                Debug.Log("Condiation 2");
            }
            else if (time >= 7 && time <= 8)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[7];
                Debug.Log("Condiation 2");
            }
            else if (time >= 8 && time <= 9)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[8];
                Debug.Log("Condiation 2");
            }
            else if (time >= 9 && time <= 10)
            {

                GameObject.Find("MixLayer").GetComponent<SpriteRenderer>().sprite = mixing[9];
                Debug.Log("Condiation 2");
            }
            else{

                // Removing Drag and the collider stops the machine from being dragged or touched
                // again, and turning the flag off ends the mixing, so this runs once.
                GameManager.Instance.b_mixing = false;
                Destroy(GameObject.Find("Mechine").GetComponent<Drag>());
                Destroy(GameObject.Find("Mechine").GetComponent<BoxCollider>());
                GameObject.Find("Mechine").transform.DOLocalMove(new Vector3(12,2,0),1f);
                // NextBtn slides to the same spot Scene2 uses for its next button; its NextScene
                // loads the following build index.
                GameObject.Find("NextBtn").transform.DOLocalMove(new Vector3(3.62f, 2.71f, 0), 1f);
                SoundManager.PlaySfx("Complete");
            }
        }
    }
       
    void NextScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }
}
