/*
 * Bakes and serves the pizza, working on the Pan object that was kept alive through the previous
 * scene load. Start makes Pan draggable and strips Drag and BoxCollider from every child of
 * Topings, so the toppings can no longer be dragged on their own. StoveBtn swaps the Grill sprite
 * and starts PizzaBake, a timed coroutine that ends by sliding SceneEat in, moving RollerLayer
 * under Pan2 and adding EatScript to EatPan. Escape, HomeBtn and ReplayBtn destroy Pan before
 * loading another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Scene6 : MonoBehaviour
{    
    public Sprite Grill;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Hint").transform.DOLocalMove(new Vector3(1.3f,-0.325f,0),1);
        GameObject.Find("Pan").AddComponent(typeof(Drag));
        // Only components are destroyed, so childCount and the child indices stay fixed while the
        // loop runs.
        for(int i=0;i<GameObject.Find("Topings").transform.childCount;i++)
        {
            Destroy(GameObject.Find("Topings").transform.GetChild(i).GetComponent<Drag>());
            Destroy(GameObject.Find("Topings").transform.GetChild(i).GetComponent<BoxCollider>());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            // Pan is kept across loads, so it is destroyed first, or it would also stay in the
            // loaded scene.
            Destroy(GameObject.Find("Pan"));
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
        }
    }
    public void ShowBtnHint()
    {
        GameObject.Find("Pan").transform.DOLocalMove(new Vector3(-1.5f,-0.5f,0),1f);
        GameObject.Find("Pan").transform.DOScale(new Vector3(0.8f,0.5f,0),1f);
        GameObject.Find("Hint").transform.DOLocalMove(new Vector3(-2.221f,-2.325f,0),1);
    }
    void StoveBtn()
    {
        GameObject.Find("Grill").GetComponent<SpriteRenderer>().sprite=Grill;
        GameObject.Find("Hint").transform.DOLocalMove(new Vector3(-12.221f,-2.325f,0),1);
        StartCoroutine(PizzaBake());
        
    }
    IEnumerator PizzaBake()
    {
        GameObject.Find("FireParticle").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(1.5f);
        // The flag is raised 1.5 s after the fire starts and is cleared again about 0.2 s later.
        GameManager.Instance.isafterbakeStart=true;
        yield return new WaitForSeconds(0.2f);
        GameManager.Instance.isafterbakeStart=false;
        GameObject.Find("ChessSet").SetActive(false);
        yield return new WaitForSeconds(4f);
        // The pan recenters 5.7 s into the bake (1.5 + 0.2 + 4), and the view switches to SceneEat
        // at 9.7 s.
        GameObject.Find("Pan").transform.DOLocalMove(new Vector3(0f,-0.5f,0),1f);
        GameObject.Find("Pan").transform.DOScale(new Vector3(0.9f,0.9f,1),1f);
        yield return new WaitForSeconds(4f);
        SoundManager.PlaySfx("wow");
        GameObject.Find("Scene6").transform.DOLocalMove(new Vector3(-9.6f,0,0),1);
        GameObject.Find("SceneEat").transform.DOLocalMove(new Vector3(0f,0f,0),1);
        yield return new WaitForSeconds(1f);
        // Reparenting first makes the local move to (0, 0) center RollerLayer on Pan2, while Pan
        // itself shrinks to zero.
        GameObject.Find("RollerLayer").transform.SetParent(GameObject.Find("Pan2").transform);
        GameObject.Find("RollerLayer").transform.DOLocalMove(new Vector3(0f,0,0),1);
        GameObject.Find("Pan").transform.DOScale(new Vector3(0f,0,1),1f);
         GameObject.Find("TaptoEat").transform.DOScale(new Vector3(1,1,1),1).SetEase(Ease.InOutQuad);
         GameObject.Find("EatPan").AddComponent<EatScript>();
        ADScript.Instance.ShowRewardedVideo();
    }
    void HomeBtn()
    {
        Destroy(GameObject.Find("Pan"));
        SceneManager.LoadScene(0);
        SceneManager.LoadScene(0);
        SoundManager.PlaySfx("Click");
    }
    void RateBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
        SoundManager.PlaySfx("Click");
    }
     void ReplayBtn()
    {
        Destroy(GameObject.Find("Pan"));
        // Replay goes back to build index 1, not to the scene before this one.
        SceneManager.LoadScene(1);
         SoundManager.PlaySfx("Click");
    }

}
