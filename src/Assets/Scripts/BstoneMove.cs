/*
 * Moves a body sideways at 0.2 × StoneMove1 and reverses it whenever a one-unit downward ray cast
 * 2.4 units ahead of it hits the "block" layer. Think picks the starting direction.
 */
using UnityEngine;

public class BstoneMove : MonoBehaviour
{
    public int StoneMove1;
    Rigidbody2D RB;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
        RB.velocity = new Vector2(StoneMove1 * 0.2f, 0);

        Vector2 point = new Vector2(RB.position.x + StoneMove1 * 2.4f, RB.position.y);

        Debug.DrawRay(point, Vector3.down, new Color(0, 1, 0));

        RaycastHit2D rayHit = Physics2D.Raycast(point, Vector2.down, 1, LayerMask.GetMask("block"));

        if (rayHit.collider != null)
        {
            StoneMove1 = StoneMove1 * -1;
            CancelInvoke();
        }
    }

    private void Awake()
    {
        RB = GetComponent<Rigidbody2D>();
        Invoke("Think", 0);
    }

    void Think()
    {
        // The int Range excludes 2, so this gives -1, 0 or 1. A 0 queues another roll, so the body
        // never stays still.
        StoneMove1 = Random.Range(-1, 2);
        if (StoneMove1 == 0)
        {
            Invoke("Think", 0);
            return;
        }
        CancelInvoke();
    }
}
