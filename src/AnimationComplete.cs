/*
 * AnimationCheck removes RollerPin's Drag, tweens RollerPin to a fixed local spot after 0.5 s,
 * then calls Scene4.PanCall.
 */
using UnityEngine;
using DG.Tweening;

public class AnimationComplete : MonoBehaviour
{

    
    public void AnimationCheck()
    {
        Destroy(GameObject.Find("RollerPin").GetComponent<Drag>());
        GameObject.Find("RollerPin").transform.DOLocalMove(new Vector3(9.58f, -12.96f, 0), 1f).SetDelay(0.5f);
        GameObject.Find("Scene4").GetComponent<Scene4>().PanCall();
        
    }


}
