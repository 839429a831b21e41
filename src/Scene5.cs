/*
 * Runs the topping step. Start slides Pan, Chess and Katchup in at 0.5, 1 and 2 s. ketchupBtn
 * grows KetchupLayer, and when that ends MeatSetCalling pushes Chess and Katchup to x -10.66 and
 * brings in ItemL1 to ItemL3. MeatSelect and VegSelect spawn prefabs under Topings. A finished
 * vegetable spawn runs NextBtn, which keeps Pan for the next scene and shows NextBtn.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene5 : MonoBehaviour
{

    public GameObject ChessSet;
    public GameObject[] MeatSet;
    public GameObject[] Vegitable;


    void Start()
    {
        GameObject.Find("Pan").transform.DOLocalMove(new Vector3(2.3f, -0.35f, 0f), 0.3f).SetDelay(0.5f);
        GameObject.Find("Chess").transform.DOLocalMove(new Vector3(-2.66f, 1.78f, 0f), 0.3f).SetDelay(1f);
        GameObject.Find("Katchup").transform.DOLocalMove(new Vector3(-2.66f, -1f, 0f), 0.3f).SetDelay(2f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void ChessBtn()
    {
        ChessSet.SetActive(true);
        SoundManager.PlaySfx("click");
    }
    void ketchupBtn()
    {
        GameObject.Find("KetchupLayer").transform.DOScale(1, 1f).OnComplete(MeatSetCalling);
        SoundManager.PlaySfx("click");
    }
    void MeatSetCalling()
    {
        GameObject.Find("Chess").transform.DOLocalMove(new Vector3(-10.66f, 1.78f, 0f), 0.3f);
        GameObject.Find("Katchup").transform.DOLocalMove(new Vector3(-10.66f, -1f, 0f), 0.3f);

        GameObject.Find("ItemL1").transform.DOMove(new Vector3(3.73f, -0f, 0f), 1f).SetEase(Ease.OutBack).SetDelay(1f);
        GameObject.Find("ItemL2").transform.DOMove(new Vector3(3.68f, -0f, 0f), 1f).SetEase(Ease.OutBack).SetDelay(1f);
        GameObject.Find("ItemL3").transform.DOMove(new Vector3(-2.96f, -2f, 0f), 1f).SetEase(Ease.OutBack).SetDelay(1f);
    }
    /// <summary>
    /// val is 1-based: MeatSelect(1) spawns MeatSet[0]. The piece lands at a random x from 1 to 3.5
    /// and a random y from -1 to 1.5.
    /// </summary>
    void MeatSelect(int val)
    {
        GameObject go = Instantiate(MeatSet[val - 1], new Vector3(Random.Range(1f, 3.5f), Random.Range(-1f, 1.5f), 0), Quaternion.identity);
        go.transform.SetParent(GameObject.Find("Topings").transform);
        go.transform.DOScale(1, 0.5f).SetEase(Ease.OutBounce);
        SoundManager.PlaySfx("click");
    }
    void VegSelect(int val)
    {
        GameObject go = Instantiate(Vegitable[val - 1], new Vector3(Random.Range(1f, 3.5f), Random.Range(-1f, 1.5f), 0), Quaternion.identity);
        go.transform.SetParent(GameObject.Find("Topings").transform);
        // NextBtn runs after every vegetable's pop-in, not only the first one.
        go.transform.DOScale(1, 0.5f).SetEase(Ease.OutBounce).OnComplete(NextBtn);
        SoundManager.PlaySfx("click");
    }
    void NextBtn()
    {
        // DontDestroyOnLoad only applies to root objects, so Pan is detached from its parent
        // first.
        GameObject.Find("Pan").transform.SetParent(null);
        DontDestroyOnLoad(GameObject.Find("Pan"));
        GameObject.Find("NextBtn").transform.DOLocalMove(new Vector3(3.62f, 2.71f, 0f), 1f);
    }
    void NextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
