using UnityEngine;

/// <summary>
/// Added to EatPan once the pizza is served: each tap is handed to the eating scene as a bite.
/// </summary>
public class EatScript : MonoBehaviour
{
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject.Find("SceneEat").GetComponent<FinalScene>().AddMask(point.x, point.y);
        }
    }
}
