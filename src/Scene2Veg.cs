/*
 * Vegetable picking screen: Start pulses Veg[0] to Veg[7] with endless yoyo scales. VegSelect
 * stops the chosen one's pulse and moves it to its slot at full size, and from the eighth
 * selection Nextbtn shows nextbtn. NextScene loads the next build index and requests an
 * interstitial ad.
 */
using UnityEngine;
using DG.Tweening;

public class Scene2Veg : MonoBehaviour {

    /// <summary>
    /// Needs eight entries, since Start and VegSelect index Veg[0] to Veg[7] directly.
    /// </summary>
    public GameObject[] Veg;
    /// <summary>
    /// Reset to 0 in Start and counted up once per VegSelect call, whatever val is.
    /// </summary>
    int count;
	// Use this for initialization
	void Start () {
        Veg[0].transform.DOScale(new Vector2(0.8f, 0.8f), 0.5f).SetLoops(-1,LoopType.Yoyo);
        Veg[1].transform.DOScale(new Vector2(0.8f, 0.8f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        Veg[2].transform.DOScale(new Vector2(0.8f, 0.8f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        Veg[3].transform.DOScale(new Vector2(0.8f, 0.8f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        // Veg[4] pulses toward 0.7 instead of 0.8.
        Veg[4].transform.DOScale(new Vector2(0.7f, 0.7f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        Veg[5].transform.DOScale(new Vector2(0.8f, 0.8f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        Veg[6].transform.DOScale(new Vector2(0.8f, 0.8f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        Veg[7].transform.DOScale(new Vector2(0.8f, 0.8f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        count = 0;
    }
	
	// Update is called once per frame
	void Update () 
    {
    }
     /// <summary>
     /// val is 1-based, so case n acts on Veg[n - 1]; other values still count.
     /// </summary>
     void VegSelect(int val)
    {
        switch (val)
        {
            case 1:
                // DOPause halts only the tweens already on this transform, i.e. the looping pulse.
                // The move and scale tweens created next still play, so scale settles at 1.
                Veg[0].transform.DOPause();
                Veg[0].transform.DOLocalMove(new Vector3(2.63f, 1.3f, 0), 0.5f);
                Veg[0].transform.DOScale(new Vector2(1, 1), 0.5f);
                // Only Veg[0] is also rotated back to zero; the others keep their current
                // rotation.
                Veg[0].transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast);
                break;
            case 2:
                Veg[1].transform.DOPause();
                Veg[1].transform.DOLocalMove(new Vector3(3.9f, 1.38f, 0), 0.5f);
                Veg[1].transform.DOScale(new Vector2(1, 1), 0.5f);
                break;
            case 3:
                Veg[2].transform.DOPause();
                Veg[2].transform.DOLocalMove(new Vector3(2.59f, 0.27f, 0), 0.5f);
                Veg[2].transform.DOScale(new Vector2(1, 1), 0.5f);
                break;
            case 4:
                Veg[3].transform.DOPause();
                Veg[3].transform.DOLocalMove(new Vector3(3.91f, 0.26f, 0), 0.5f);
                Veg[3].transform.DOScale(new Vector2(1, 1), 0.5f);
                break;
            case 5:
                Veg[4].transform.DOPause();
                Veg[4].transform.DOLocalMove(new Vector3(2.63f, -0.66f, 0), 0.5f);
                Veg[4].transform.DOScale(new Vector2(1, 1), 0.5f);
                break;
            case 6:
                Veg[5].transform.DOPause();
                Veg[5].transform.DOLocalMove(new Vector3(3.93f, -0.45f, 0), 0.5f);
                Veg[5].transform.DOScale(new Vector2(1, 1), 0.5f);
                break;
            case 7:
                Veg[6].transform.DOPause();
                Veg[6].transform.DOLocalMove(new Vector3(2.68f, -1.44f, 0), 0.5f);
                Veg[6].transform.DOScale(new Vector2(1, 1), 0.5f);
                break;
            case 8:
                Veg[7].transform.DOPause();
                Veg[7].transform.DOLocalMove(new Vector3(3.95f, -1.41f, 0), 0.5f);
                Veg[7].transform.DOScale(new Vector2(1, 1), 0.5f);
                break;
            default:
                break;
        }
        count++;
        // The eighth call gives count 8 > 7 and shows the next button; later calls replay it.
        if (count > 7)
        {
            Nextbtn();
        }
         SoundManager.PlaySfx("click");
    }
    void Nextbtn()
    {
        GameObject.Find("nextbtn").transform.DOLocalMove(new Vector3(3.62f, 2.71f, 0), 0.5f).SetEase(Ease.OutBack);
        SoundManager.PlaySfx("Complete");
    }
    void NextScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
        SoundManager.PlaySfx("Button");
        ADScript.Instance.ShowIntestitial();
    }
}
