/*
 * Each frame, once GameManager.Instance.isafterbakeStart is true, sets this object's sprite to the
 * serialized aftertfrie sprite.
 */
using UnityEngine;
using DG.Tweening;

public class AfterBake : MonoBehaviour
{
    [SerializeField]
    private Sprite aftertfrie;
    void Start()
    {

    }


    void Update()
    {
        if (GameManager.Instance.isafterbakeStart)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = aftertfrie;
        }
    }
}
