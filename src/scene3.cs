/*
 * Runs an ingredient step as a fixed chain of six items, item1 to item6, each looked up by name
 * whenever it is used. Start bounces the bowl in and slides item1 to (3, -0.43). Each item gets
 * Drag only after its slide-in ends, so only one item can be dragged at a time. Each
 * ItemNDragActivity lifts its item over the bowl and starts ItemNBag, which grows the matching
 * itemNl layer, rights the item, sends it to x 10 and brings in the next item. Item6Bag ends the
 * chain by showing NextBtn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scene3 : MonoBehaviour
{
    public Sprite[] Oil;
    public Sprite[] WaterBotle;
    public Sprite[] Egg;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("bowl").transform.DOLocalMove(new Vector3(-2.29f, -0.49f, 0f), 2).SetEase(Ease.OutBounce);
        // OnComplete holds AddBagDrag back until the slide ends: a 2 s delay plus 1 s of travel,
        // so item1 becomes draggable about 3 s after Start.
        GameObject.Find("item1").transform.DOLocalMove(new Vector3(3f, -0.43f, 0f), 1f).SetDelay(2f).OnComplete(AddBagDrag);
        
    }
    void AddBagDrag()
    {
        GameObject.Find("item1").AddComponent<Drag>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Lifts item1 to (0, 2) in 0.5 s. The 0.5 s delay on the tilt makes the 45 degree turn begin
    /// just as the lift ends.
    /// </summary>
    public void Item1DragActivity()
    {
        GameObject.Find("item1").transform.DOLocalMove(new Vector3(0f, 2f, 0f), .5f);
        GameObject.Find("item1").transform.DORotate(new Vector3(0f, 0f, 45f), .5f).SetDelay(.5f);
        // The coroutine is started by its string name, so renaming Item1Bag without changing this
        // string fails only at run time.
        StartCoroutine("Item1Bag");
        
    }
    /// <summary>
    /// Times count from the drag. The tilt ends at 1 s, item1l grows from 1 s to 2 s, the item
    /// rights itself at 3 s and leaves for x 10 at 3.5 s. item2 slides in from 4.5 s and becomes
    /// draggable at 5.5 s.
    /// </summary>
    IEnumerator Item1Bag()
    {
        yield return new WaitForSeconds(1f);
        GameObject.Find("item1l").transform.DOScale(1, 1).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(2f);
        GameObject.Find("item1").transform.DORotate(new Vector3(0f, 0f, 0f), .5f);
        yield return new WaitForSeconds(.5f);
        GameObject.Find("item1").transform.DOLocalMove(new Vector3(10f, 2, 0f), .5f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item2").transform.DOLocalMove(new Vector3(3f, -0.43f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        // As with item1, Drag is only added once the slide-in has ended.
        GameObject.Find("item2").AddComponent<Drag>();
    }
    public void Item2DragActivity()
    {
        GameObject.Find("item2").transform.DOLocalMove(new Vector3(0f, 2f, 0f), .5f);
        GameObject.Find("item2").transform.DORotate(new Vector3(0f, 0f, 45f), .5f).SetDelay(.5f);
        StartCoroutine("Item2Bag");
        
    }
    IEnumerator Item2Bag()
    {
        yield return new WaitForSeconds(1f);
        // WaterBotle must hold at least two sprites, and index 1 stays on item2 from here on.
        GameObject.Find("item2").GetComponent<SpriteRenderer>().sprite = WaterBotle[1];
        GameObject.Find("item2l").transform.DOScale(1, 1).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(2f);
        GameObject.Find("item2").transform.DORotate(new Vector3(0f, 0f, 0f), .5f);
        yield return new WaitForSeconds(.5f);
        GameObject.Find("item2").transform.DOLocalMove(new Vector3(10f, 2, 0f), .5f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item3").transform.DOLocalMove(new Vector3(3f, -0.43f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item3").AddComponent<Drag>();
    }
    public void Item3DragActivity()
    {
        GameObject.Find("item3").transform.DOLocalMove(new Vector3(0f, 2f, 0f), .5f);
        // From item3 on, rotations are local, while item1 and item2 use world rotation. The two
        // differ only if the item's parent is rotated.
        GameObject.Find("item3").transform.DOLocalRotate(new Vector3(0f, 0f, 45f), .5f).SetDelay(.5f);
        StartCoroutine("Item3Bag");
        
    }
    IEnumerator Item3Bag()
    {
        yield return new WaitForSeconds(1f);
        // Oil must hold at least two sprites.
        GameObject.Find("item3").GetComponent<SpriteRenderer>().sprite = Oil[1];
        GameObject.Find("item3l").transform.DOScale(1, 1).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(2f);
        GameObject.Find("item3").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), .5f);
        yield return new WaitForSeconds(.5f);
        GameObject.Find("item3").transform.DOLocalMove(new Vector3(10f, 2, 0f), .5f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item4").transform.DOLocalMove(new Vector3(3f, -0.43f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item4").AddComponent<Drag>();
    }
    public void Item4DragActivity()
    {
        GameObject.Find("item4").transform.DOLocalMove(new Vector3(0f, 2f, 0f), .5f);
        GameObject.Find("item4").transform.DOLocalRotate(new Vector3(0f, 0f, 45f), .5f).SetDelay(.5f);
        StartCoroutine("Item4Bag");
        
    }
    IEnumerator Item4Bag()
    {
        yield return new WaitForSeconds(1f);
        GameObject.Find("item4l").transform.DOScale(1, 1).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(2f);
        GameObject.Find("item4").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), .5f);
        yield return new WaitForSeconds(.5f);
        GameObject.Find("item4").transform.DOLocalMove(new Vector3(10f, 2, 0f), .5f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item5").transform.DOLocalMove(new Vector3(3f, -0.43f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item5").AddComponent<Drag>();
    }
    public void Item5DragActivity()
    {
        // Item5 goes to (-2.18, 2.18) instead of the shared (0, 2) spot, and it turns to 0 rather
        // than 45 degrees.
        GameObject.Find("item5").transform.DOLocalMove(new Vector3(-2.18f, 2.18f, 0f), .5f);
        GameObject.Find("item5").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), .5f).SetDelay(.5f);
        StartCoroutine("Item5Bag");
        
    }
    IEnumerator Item5Bag()
    {
        yield return new WaitForSeconds(1f);
        // Egg uses index 0, so one sprite is enough here.
        GameObject.Find("item5").GetComponent<SpriteRenderer>().sprite = Egg[0];
        GameObject.Find("item5l").transform.DOScale(1, 1).SetEase(Ease.OutElastic);
        yield return new WaitForSeconds(2f);
        GameObject.Find("item5").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), .5f);
        yield return new WaitForSeconds(.5f);
        GameObject.Find("item5").transform.DOLocalMove(new Vector3(10f, 2, 0f), .5f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item6").transform.DOLocalMove(new Vector3(3f, -0.43f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        GameObject.Find("item6").AddComponent<Drag>();
    }
    public void Item6DragActivity()
    {
        GameObject.Find("item6").transform.DOLocalMove(new Vector3(-2.19f, 2.32f, 0f), .5f);
        // Item6 turns to 180 degrees with a bounce at (-2.19, 2.32), ending upside down.
        GameObject.Find("item6").transform.DOLocalRotate(new Vector3(0f, 0f, 180f), .5f).SetEase(Ease.OutBounce).SetDelay(.5f);
        StartCoroutine("Item6Bag");
        
    }
    IEnumerator Item6Bag()
    {
        yield return new WaitForSeconds(1f);
        // Three yoyo loops of 1 s each move item6 between its current position and y 1.54, and the
        // third loop ends at 1.54.
        GameObject.Find("item6").transform.DOMove(new Vector3(-2.19f, 1.54f, 0f), 1).SetEase(Ease.OutBack).SetLoops(3,LoopType.Yoyo);
        GameObject.Find("item6l").transform.DOScale(1, 1).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(2f);
        GameObject.Find("item6").transform.DOLocalRotate(new Vector3(0f, 0f, 0f), .5f);
        yield return new WaitForSeconds(.5f);
        GameObject.Find("item6").transform.DOLocalMove(new Vector3(10f, 2, 0f), .5f);
        // There is no item7, so the chain ends by sliding NextBtn in instead of adding Drag to
        // another item.
        GameObject.Find("NextBtn").transform.DOLocalMove(new Vector3(3.1f, 2.5f, 0f), 1);
        SoundManager.PlaySfx("Complete");
         
    }
    void NextScene()
    {
        // A scene must exist at the next build index in Build Settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }
   
}
