/*
 * On start, tweens Sphere in three ways: a move to (3, 4, 0) played three times as a yoyo, an
 * endless yoyo scale, and a 5-second additive local rotation.
 */
using UnityEngine;
using DG.Tweening;using System;

public class Movement : MonoBehaviour
{
    int intValue = 6;
    float floatValue = 8.8f;
    Double doubleValue = 10;
    void Start()
    {
       
        // Both the float and the double end as 10, so intValue becomes 10.
        floatValue = (float)doubleValue;
        doubleValue = floatValue;
        intValue =(int)floatValue;
        GameObject.Find("Sphere").transform.DOMove(new Vector3(3, 4, 0), 3f).SetEase(Ease.OutQuart).SetLoops(3,LoopType.Yoyo);
        

        GameObject.Find("Sphere").transform.DOScale(new Vector3(1,2,2), 2f).SetLoops(-1,LoopType.Yoyo);
        GameObject.Find("Sphere").transform.DOLocalRotate(new Vector3(90,180,360),5, RotateMode.LocalAxisAdd);
    }
    void Update()
    {
        
    }
}
