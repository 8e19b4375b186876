/*
 * Scales the object by oddtouch's remaining point share and pulses it. beat adds 0.1 and beatB
 * removes it, and both delays shrink as the share falls.
 */
using UnityEngine;

public class hart : MonoBehaviour
{
    float heat;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("beat", 1);
    }

    // Update is called once per frame
    void Update()
    {
        // At full points the share is 1, giving a scale of 0.8, or 0.9 during a beat. At half
        // points it is 0.4 or 0.5.
        transform.localScale = new Vector3((oddtouch.point / oddtouch.maxPoint * 8) / 10 + heat, (oddtouch.point / oddtouch.maxPoint * 8) / 10 + heat,
                                             (oddtouch.point / oddtouch.maxPoint * 8) / 10 + heat);
    }
    private void FixedUpdate()
    {

    }
    void beat()
    {
        heat = 0.1f;
        Invoke("beatB", (oddtouch.point / oddtouch.maxPoint * 2) / 10);
    }
    void beatB()
    {
        heat = 0f;
        Invoke("beat", (oddtouch.point / oddtouch.maxPoint));
    }
}
