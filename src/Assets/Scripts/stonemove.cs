using UnityEngine;

public class stonemove : MonoBehaviour
{
    public int Newmove;
    public int StoneUp;
    Rigidbody2D rigid;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    void FixedUpdate()
    {
    }

    void Think()
    {
        // Yields -1, 0 or 1; zero rerolls so the horizontal speed is never zero.
        Newmove = Random.Range(-1, 2);
        if (Newmove == 0)
        {
            Invoke("Think", 0);
            return;
        }
        Invoke("Poop", 0); //이동 및 애니메이션으로 보이고 싶을 때+ 스크립트의 딜레이 시간 때문에
    }

    void Awake()
    {
        Invoke("Think", 0);
        // Invoke defers these calls, so rigid is already set when Poop runs.
        Invoke("Poop", 0);
        Invoke("Upstone", 0);
        rigid = GetComponent<Rigidbody2D>();
    }

    void Upstone()
    {
        // Vertical direction is rerolled to -1, 0 or 1 every 40 s.
        StoneUp = Random.Range(-1, 2);
        Invoke("Upstone", 40);
    }

    void Poop()
    {
        rigid.velocity = new Vector2(Newmove * 0.6f, StoneUp * 0.4f);
        Invoke("Think", 40); // Think invokes Poop
    }
}
