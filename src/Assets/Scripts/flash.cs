/*
 * Fades the object out over two seconds and then destroys it. Awake queues twenty invis calls that
 * each lower flashA, and Update copies flashA into the material's alpha every frame.
 */
using UnityEngine;

public class flash : MonoBehaviour
{
    float flashA;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Renderer>().material.color
            = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, flashA);
    }

    void Awake()
    {
        flashA = 1f;
        // Twenty steps of 0.05 take flashA from 1 to about 0 by 2 s. The Destroy at 2.1 s runs
        // after the last step.
        Invoke("invis", 0.1f);
        Invoke("invis", 0.2f);
        Invoke("invis", 0.3f);
        Invoke("invis", 0.4f);
        Invoke("invis", 0.5f);
        Invoke("invis", 0.6f);
        Invoke("invis", 0.7f);
        Invoke("invis", 0.8f);
        Invoke("invis", 0.9f);
        Invoke("invis", 1f);
        Invoke("invis", 1.1f);
        Invoke("invis", 1.2f);
        Invoke("invis", 1.3f);
        Invoke("invis", 1.4f);
        Invoke("invis", 1.5f);
        Invoke("invis", 1.6f);
        Invoke("invis", 1.7f);
        Invoke("invis", 1.8f);
        Invoke("invis", 1.9f);
        Invoke("invis", 2f);
        Invoke("Destroy", 2.1f);
    }
    void invis()
    {
        flashA -= 0.05f;
    }
    void Destroy()
    {
        Destroy(this.gameObject);
    }
}
