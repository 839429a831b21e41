using UnityEngine;

public class ParticleRending : MonoBehaviour
{
    public int SortLayerOrder;
    // Start is called before the first frame update
    void Start()
    {
        // Applied once at Start, and higher values draw on top within the sorting layer.
        this.gameObject.transform.GetComponent<Renderer>().sortingOrder = this.SortLayerOrder;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
