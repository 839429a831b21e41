/*
 * Dough step run as a chain of tween completions. Start brings in bowl and Roller and adds Drag to
 * bowl, and BowlDragActivity tips the bowl and grows the layers. BowlBack and RollerBoardMove then
 * follow through OnComplete and move the camera to the rolling board, and PanCall later brings in
 * NextBtn.
 */
using UnityEngine;
using DG.Tweening;

public class Scene4 : MonoBehaviour {

	// Use this for initialization
	void Start () {

       GameObject.Find("bowl").transform.DOLocalMove(new Vector3(-2,-0.64f,0), 1.5f).SetEase(Ease.OutBounce).SetDelay(1);
       GameObject.Find("Roller").transform.DOLocalMove(new Vector3(1.95f, -1.32f,0), 1f).SetEase(Ease.OutBack).SetDelay(2);

       GameObject.Find("bowl").AddComponent<Drag>();


	}

    /// <summary>
    /// Public entry point. BowlBack fires 4 s after this call, when the RollerLayer scale (2 s
    /// delay plus 2 s duration) completes.
    /// </summary>
    public void BowlDragActivity()
    {
        GameObject.Find("bowl").transform.DOLocalMove(new Vector3(0f, 0.5f, 0), 1f).SetDelay(1);
        GameObject.Find("bowl").transform.DORotate(new Vector3(0, 0, -45), 0.5f, RotateMode.Fast).SetDelay(1);
        GameObject.Find("bowl-layer").transform.DOScale(new Vector3(0.66f,0.5f,1),2f).SetDelay(2);
        GameObject.Find("RollerLayer").transform.DOScale(new Vector3(1f,1f,1),2f).SetDelay(2).OnComplete(BowlBack);

    }
    void BowlBack()
    {
        GameObject.Find("bowl").transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetDelay(1);

        // RollerBoardMove runs when this move ends: 1.5 s delay plus 1 s duration, so 2.5 s after
        // BowlBack starts.
        GameObject.Find("bowl").transform.DOLocalMove(new Vector3(-10, 0.5f, 0), 1f).SetDelay(1.5f).OnComplete(RollerBoardMove);
                      
    }
    void RollerBoardMove()
    {
         GameObject.Find("Roller").transform.DOLocalMove(new Vector3(9.5f,0,0), 0.3f);
         GameObject.Find("Roller").transform.DOScale(new Vector3(1,1,1), 0.3f);
         // Moves the camera to x 10, next to the Roller and RollerPin positions near x 9.5.
         GameObject.Find("tk2dCamera").transform.DOLocalMove(new Vector3(10, 0,-10), 1f).SetDelay(1);
         GameObject.Find("RollerPin").transform.DOLocalMove(new Vector3(9.58f, -1.96f,0), 1f).SetDelay(2);
         GameObject.Find("RollerLayer").GetComponent<SpriteRenderer>().sortingOrder = 0;
         GameObject.Find("RollerLayer (1)").GetComponent<SpriteRenderer>().sortingOrder = 5;
     

    }
    /// <summary>
    /// AnimationComplete.AnimationCheck calls this after removing RollerPin's Drag.
    /// </summary>
    public void PanCall()
    {
        GameObject.Find("NextBtn").transform.DOLocalMove(new Vector3(13.1f, 2.5f, 0), 1f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void NextScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
        ADScript.Instance.ShowIntestitial();
    }
}
