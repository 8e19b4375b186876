/*
 * Gives the object a short vertical squash every 5 seconds. sleapy, smile, smile2 and ugg each
 * schedule the next one after 5 s plus three up calls, so once Start begins the chain it keeps
 * looping. blank restarts the chain at once.
 */
using UnityEngine;

public class oddemotion : MonoBehaviour
{
    Animator ani;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("sleapy", 0);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void sleapy()
    {
        Invoke("smile", 5);
        Invoke("up", 0.02f);
        Invoke("up", 0.03f);
        Invoke("up", 0.04f);
    }
    void smile()
    {
        Invoke("smile2", 5);
        Invoke("up", 0.02f);
        Invoke("up", 0.03f);
        Invoke("up", 0.04f);
    }
    void smile2()
    {
        Invoke("ugg", 5);
        Invoke("up", 0.02f);
        Invoke("up", 0.03f);
        Invoke("up", 0.04f);
    }
    void ugg()
    {
        Invoke("sleapy", 5);
        Invoke("up", 0.02f);
        Invoke("up", 0.03f);
        Invoke("up", 0.04f);
    }
    void blank()
    {
        Invoke("sleapy", 0);
        Invoke("up", 0.02f);
        Invoke("up", 0.03f);
        Invoke("up", 0.04f);
    }
    void up()
    {
        transform.localScale += new Vector3(0, 0.02f, 0);
        // Three ups add 0.06 to the height and queue nine downs that remove 0.18. Each down queues
        // zero 0.05 s later, and zero restores the fixed rest scale so the size cannot drift.
        Invoke("down", 0.02f);
        Invoke("down", 0.03f);
        Invoke("down", 0.032f);
    }
    void down()
    {
        transform.localScale -= new Vector3(0, 0.02f, 0);
        Invoke("zero", 0.05f);
    }
    void zero()
    {
        transform.localScale = new Vector3(1, 1.124121f, 1);
    }

    void Awake()
    {
        ani = GetComponent<Animator>();
    }
}
