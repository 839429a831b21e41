/*
 * Title screen: on start, PlayBtn pulses to 1.1 scale forever after a one-second delay and the
 * MainBgPizza music starts. NextBtnCall plays a click and starts LoadNextScene.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Scene1 : MonoBehaviour {

	// Use this for initialization
	void Awake () 
    { 
    }
	void Start () {
        GameObject.Find("PlayBtn").transform.DOScale(new Vector2(1.1f,1.1f), 1f).SetEase(Ease.OutBack).SetDelay(1).SetLoops(-1, LoopType.Yoyo);
        SoundManager.PlayMusic("MainBgPizza");
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    void NextBtnCall()
    {
        SoundManager.PlaySfx("click");
        StartCoroutine(LoadNextScene());
    }
    /// <summary>
    /// Waits one second, loads the build index after the active one, then requests an interstitial
    /// ad.
    /// </summary>
    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(1);
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
        ADScript.Instance.ShowIntestitial();
    }
    public void Policy()
    {
        Application.OpenURL("https://policy.example/privcy-policy/");
    }

}
