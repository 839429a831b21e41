/*
 * Meat picking screen: Start resets count, pulses m1 to m5 and calls
 * ADScript.Instance.ShowChartbost. MeatSelect moves each chosen piece to its slot, and from the
 * fifth selection on Nextbtn slides in the Nextbtn object.
 */
using UnityEngine;
using DG.Tweening;

public class Scene2Meat : MonoBehaviour {

    /// <summary>
    /// Needs five entries, since MeatSelect uses MeatItems[val - 1] for val 1 to 5.
    /// </summary>
    public GameObject[] MeatItems;
    int count;
	// Use this for initialization
	void Start () {
        count = 0;
        GameObject.Find("m1").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("m2").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("m3").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("m4").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("m5").transform.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        ADScript.Instance.ShowChartbost();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Any val increments count, including values outside 1 to 5 that move nothing, and repeats of
    /// the same piece.
    /// </summary>
    void MeatSelect(int val)
    {
        switch (val)
        {
            case 1:
                MeatItems[0].transform.DOLocalMove(new Vector3(-3.07f, 1.06f, 0), 0.5f);
                break;

            case 2:
                MeatItems[1].transform.DOLocalMove(new Vector3(-4.37f, 0.62f, 0), 0.5f);
                break;

            case 3:
                MeatItems[2].transform.DOLocalMove(new Vector3(-3.23f, -0.18f, 0), 0.5f);
                break;

            case 4:
                MeatItems[3].transform.DOLocalMove(new Vector3(-4.18f, -0.98f, 0), 0.5f);
                break;

            case 5:
                MeatItems[4].transform.DOLocalMove(new Vector3(-3.57f, -2.05f, 0), 0.5f);
                break;
            default:
                break;
        }
        count++;
        // With five pieces, the fifth call makes count 5 > 4, and every later call runs Nextbtn
        // again.
        if (count > 4)
        {
            Nextbtn();
        }
        SoundManager.PlaySfx("click");
    }
         void Nextbtn()
         {
             // Looks up Nextbtn with a capital N, unlike the nextbtn name used in Scene2 and
             // Scene2Veg.
             GameObject.Find("Nextbtn").transform.DOLocalMove(new Vector3(3.62f, 2.71f, 0), 0.5f);
             SoundManager.PlaySfx("Complete");
         }
     void NextScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
        SoundManager.PlaySfx("Button");
    }
}
