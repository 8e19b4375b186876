/*
 * Lowers the material's alpha by 0.02 on every physics step and destroys the object one second
 * after Awake.
 */
using UnityEngine;

public class point : MonoBehaviour
{
    float invisible;
    int RGB;

    void Awake()
    {
        invisible = 1;
        Invoke("Destroy", 1f);
    }

    void FixedUpdate()
    {
        invisible = 0.02f;
        GetComponent<Renderer>().material.color -= new Color(0, 0, 0, invisible);
    }
    void update()
    {
    }
    void Destroy()
    {
        Destroy(this.gameObject);
    }
}
