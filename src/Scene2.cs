/*
 * Ingredient picking screen: Start pulses g1 to g7 and requests a rewarded video. ItemsSelect
 * slides the chosen item to its slot, and after the eighth selection Nextbtn brings in nextbtn,
 * whose NextScene loads the following build index.
 */
using UnityEngine;
using DG.Tweening;

public class Scene2 : MonoBehaviour {

    /// <summary>
    /// Must hold at least eight objects, since ItemsSelect uses Items[val - 1] for val 1 to 8.
    /// </summary>
    public GameObject[] Items;
    /// <summary>
    /// Counts ItemsSelect calls, not distinct items, so selecting the same item twice counts twice.
    /// </summary>
    int count = 0;
	// Use this for initialization
	void Start () {
        count = 0;
        GameObject.Find("g1").transform.DOScale(new Vector2(1.1f,1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("g2").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("g3").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("g4").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("g5").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("g6").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("g7").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        ADScript.Instance.ShowRewardedVideo();
    }
	
	// Update is called once per frame
	void Update () {

    }
    /// <summary>
    /// Takes a 1-based item number; values outside 1 to 8 move nothing but still increment count.
    /// </summary>
    void ItemsSelect(int val)
    {
        switch(val)
        {
            case 1:
                Items[0].transform.DOLocalMove(new Vector3(-2.65f, 1.17f, 0), 0.5f); 
                break;

            case 2:
                Items[1].transform.DOLocalMove(new Vector3(-3.91f, 1.11f, 0), 0.5f);
                break;

            case 3:
                Items[2].transform.DOLocalMove(new Vector3(-2.67f, 0.06f, 0), 0.5f);
                break;

            case 4:
                Items[3].transform.DOLocalMove(new Vector3(-3.84f, -0.03f, 0), 0.5f);
                break;

            case 5:
                Items[4].transform.DOLocalMove(new Vector3(-2.45f, -1.36f, 0), 0.5f);
                break;

            case 6:
                Items[5].transform.DOLocalMove(new Vector3(-3.19f, -1.32f, 0), 0.5f);
                break;

            case 7:
                Items[6].transform.DOLocalMove(new Vector3(-3.99f, -1.38f, 0), 0.5f);
                break;

            case 8:
                // Item 8 also calls Nextbtn when its half-second move finishes, so Nextbtn can run
                // from both this path and the count check.
                Items[7].transform.DOLocalMove(new Vector3(-3.16f, -2.26f, 0), 0.5f).OnComplete(Nextbtn);
                break;

            default:
                break;
        }
        count++;
        // Fires on the eighth call and on every later one, e.g. count 8 > 7; each repeat replays
        // the tween and the Complete sound.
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
    }
}
