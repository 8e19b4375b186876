/*
 * Runs the tappable character. Each left-button release rolls cri, subtracts the damage chosen on
 * the previous release from the static point, spawns a matching popup, squashes the object and
 * sets the Animator's "emotion" float. When point reaches 0, a timed chain of Die, boom and des
 * plays. After it, DieCount rises, the pool grows by 50, and create/ddada spawn one random prop
 * whose static counter lets a later Awake respawn it. DieCount is loaded from PlayerPrefs in Start
 * and saved every LateUpdate.
 */
using UnityEngine;

public class oddtouch : MonoBehaviour
{
    /// <summary>
    /// point is static so hart can size and pace its beat from point / maxPoint.
    /// </summary>
    public static float point;
    /// <summary>
    /// RandomX and RandomY are rerolled at the end of each release, with X in -2..2 and Y in
    /// -3..-1. They place the next popup and the next spawned prop, and they are 0 during Awake.
    /// </summary>
    private float RandomX;
    private float RandomY;
    private float RandomZ;
    public GameObject crush;
    public GameObject Scri;
    public GameObject Ncri;
    public GameObject Bcri;
    public GameObject BScri;
    public GameObject Rcri;
    public GameObject BRcri;
    public GameObject flashGO;
    public GameObject stoneclone;
    public GameObject unlock;
    /// <summary>
    /// The static spawn counters persist across instances while the program runs. ddada increments
    /// them, and Awake recreates that many of each prefab. They are neither saved to PlayerPrefs
    /// nor cleared by the R reset.
    /// </summary>
    public static int Stones;
    public GameObject treeO;
    public GameObject treeOB;
    public GameObject glassblcokO;
    public GameObject meteorO;
    public GameObject meteorOB;
    public GameObject UFOO;
    public GameObject glassblcokOB;
    public GameObject DirtIslandO;
    public GameObject DirtIslandOB;
    public GameObject waterIslandOB;
    public GameObject DiamondDarkStoneO;
    public GameObject DiamondStoneO;
    public GameObject CascleO;
    public static int glassblcoks;
    public static int flowerglassblcoks;
    public static int flowerdirtislands;
    public static int UFOs;
    public static int trees;
    public static int treeBs;
    public static int diamondblackStones;
    public static int diamondstones;
    public static int cascles;
    public static int meteors;
    public static int meteorsB;
    public static int dirtislands;
    public static int waterislands;
    /// <summary>
    /// damage is derived from cri after the hit is applied, so it takes effect on the next release.
    /// dying is 1 while the death chain runs, and it blocks damage.
    /// </summary>
    int cri;
    int dying;
    int damage;
    Animator ani;
    int DieCount;
    public static float maxPoint;
    int RandomCreate;

    void Awake()
    {
        ani = GetComponent<Animator>();
        ani.SetFloat("emotion", 1);
        // Start loads DieCount only after this, so both values begin at 300 whatever count is
        // saved.
        point = 300 + DieCount * 50;
        maxPoint = 300 + DieCount * 50;
        Instantiate(flashGO, new Vector3(0, 0, 0), transform.rotation);
        ani.SetFloat("emotion", 5);
        // Recreates every prop counted so far. Positions built from RandomX and RandomY come out
        // as 0 here.
        for (int i = 0; i < Stones; i++)  //new geme call
        {
            Instantiate(stoneclone, new Vector3(0, 0, 0), transform.rotation);
        }
        for (int i = 0; i < meteors; i++)
        {
            Instantiate(meteorO, new Vector3(0, 0, 0), transform.rotation);
        }
        for (int i = 0; i < meteorsB; i++)
        {
            Instantiate(meteorOB, new Vector3(0, 0, 0), transform.rotation);
        }
        for (int i = 0; i < dirtislands; i++)
        {
            Instantiate(DirtIslandO, new Vector3(RandomX, 5, 0), transform.rotation);
        }
        for (int i = 0; i < waterislands; i++)
        {
            Instantiate(waterIslandOB, new Vector3(RandomX, RandomY, 0), transform.rotation);
        }
        for (int i = 0; i < flowerglassblcoks; i++)
        {
            Instantiate(glassblcokOB, new Vector3(0, 0, 0), transform.rotation);
        }
        for (int i = 0; i < flowerdirtislands; i++)
        {
            Instantiate(DirtIslandOB, new Vector3(RandomX, 6, 0), transform.rotation);
        }
        for (int i = 0; i < UFOs; i++)
        {
            Instantiate(UFOO, new Vector3(RandomX, 0, 0), transform.rotation);
        }
        for (int i = 0; i < glassblcoks; i++)
        {
            Instantiate(glassblcokO, new Vector3(RandomX, 4, 0), transform.rotation);
        }
        for (int i = 0; i < diamondblackStones; i++)
        {
            Instantiate(DiamondDarkStoneO, new Vector3(0, 0, 0), transform.rotation);
        }
        for (int i = 0; i < diamondstones; i++)
        {
            Instantiate(DiamondStoneO, new Vector3(0, 0, 0), transform.rotation);
        }
        for (int i = 0; i < treeBs; i++)
        {
            Instantiate(treeOB, new Vector3(RandomX, 2, 0), transform.rotation);
        }
        for (int i = 0; i < trees; i++)
        {
            Instantiate(treeO, new Vector3(RandomX, 3, 0), transform.rotation);
        }
        for (int i = 0; i < cascles; i++)
        {
            Instantiate(CascleO, new Vector3(0, 0, 0), transform.rotation);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // The roll range widens with DieCount, and the int upper bound is exclusive. At the
            // shared bounds 5, 10 and 15 the later check wins, so DieCount 5 rolls 1..129.
            if (DieCount <= 5)
            {
                cri = Random.Range(1, 101);
            }
            if (DieCount <= 10 && DieCount >= 5)
            {
                cri = Random.Range(1, 130);
            }
            if (DieCount <= 15 && DieCount >= 10)
            {
                cri = Random.Range(1, 140);
            }
            if (DieCount >= 15)
            {
                cri = Random.Range(1, 150);
            }

            // While dying is set, releases deal no damage but still reroll cri and update the
            // emotion.
            if (dying == 0)
            {
                Invoke("up", 0.02f);
                Invoke("up", 0.03f);
                Invoke("up", 0.04f);
                // On the very first release damage is still 0, so nothing is subtracted and no
                // popup spawns.
                point -= damage;
                // Each damage level spawns its own popup at the current offset. Levels 1 to 3 get
                // a visible upward impulse, while levels 4 to 7 barely move.
                if (damage == 1)
                {
                    GameObject go1 = Instantiate(crush, new Vector3(0 + RandomX, 0 + RandomY, 0), transform.rotation);
                    go1.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 5f, ForceMode2D.Impulse);
                }
                if (damage == 2)
                {
                    GameObject go2 = Instantiate(Scri, new Vector3(0 + RandomX, 0 + RandomY, 0), transform.rotation);
                    go2.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 4.5f, ForceMode2D.Impulse);
                }
                if (damage == 3)
                {
                    GameObject go3 = Instantiate(Ncri, new Vector3(0 + RandomX, 0 + RandomY, 0), transform.rotation);
                    go3.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 4.3f, ForceMode2D.Impulse);
                }
                if (damage == 4)
                {
                    GameObject go4 = Instantiate(Bcri, new Vector3(0 + RandomX, 0 + RandomY, 0), transform.rotation);
                    go4.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 0.1f, ForceMode2D.Impulse);
                }
                if (damage == 5)
                {
                    GameObject go5 = Instantiate(BScri, new Vector3(0 + RandomX, 0 + RandomY, 0), transform.rotation);
                    go5.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 0.1f, ForceMode2D.Impulse);
                }
                if (damage == 6)
                {
                    GameObject go6 = Instantiate(Rcri, new Vector3(0 + RandomX, 0 + RandomY, 0), transform.rotation);
                    go6.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 0.1f, ForceMode2D.Impulse);
                }
                if (damage == 7)
                {
                    GameObject go7 = Instantiate(BRcri, new Vector3(0 + RandomX, 0 + RandomY, 0), transform.rotation);
                    go7.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 0.1f, ForceMode2D.Impulse);
                }
                Debug.Log(point);
            }

            // The thresholds use integer division, and later checks override earlier ones. At
            // DieCount 0 the limits are 100, 150 and 90, so point 200 gives 5, point 120 gives 4
            // and point 80 gives 3.
            if (point >= (300 + DieCount * 50) / 3)
            {
                ani.SetFloat("emotion", 5); //smile
            }
            if (point <= (300 + DieCount * 50) / 2)
            {
                ani.SetFloat("emotion", 4); // cry 2
            }
            if (point <= ((300 + DieCount * 50) / 2) - ((300 + DieCount * 50) / 5))
            {
                ani.SetFloat("emotion", 3); // cry 1
            }
            // Setting point to 100 stops this branch from re-running on releases during the 2.5 s
            // chain. Otherwise each release would queue Die, boom and des again.
            if (point <= 0)
            {
                dying = 1;
                point = 100;
                Invoke("Die", 0);
                Invoke("Die", 0.5f);
                Invoke("Die", 1f);
                Invoke("Die", 1.3f);
                Invoke("Die", 1.5f);
                Invoke("Die", 2f);
                Invoke("boom", 2.2f);
                ani.SetFloat("emotion", 1);
                Invoke("des", 2.5f);
            }
            // Worked example: at DieCount 0, cri 73 gives damage 2. cri 100 gives 5 once DieCount
            // >= 5, because that check runs later. cri 146..149 matches no branch and keeps the
            // previous damage.
            if (cri >= 0 && cri <= 60)
            {
                damage = 1;
            }
            if (cri >= 61 && cri <= 85)
            {
                damage = 2;
            }
            if (cri >= 86 && cri <= 95)
            {
                damage = 3;
            }
            if (cri >= 96 && cri <= 100)
            {
                damage = 4;
            }
            if (cri >= 100 && cri <= 130 && DieCount >= 5)
            {
                damage = 5;
            }
            if (cri >= 131 && cri <= 140 && DieCount >= 10)
            {
                damage = 6;
            }
            if (cri >= 141 && cri <= 145 && DieCount >= 15)
            {
                damage = 7;
            }
            RandomX = UnityEngine.Random.Range(-2, 3);
            RandomY = UnityEngine.Random.Range(-3, 0);
        }
    }
    /// <summary>
    /// Three ups add 0.15 to x and queue nine downs that remove 0.45. Each down queues zero, which
    /// snaps the scale back to the fixed rest size.
    /// </summary>
    void up()
    {
        transform.localScale += new Vector3(0.05f, 0.01f, 0);
        Invoke("down", 0.02f);
        Invoke("down", 0.03f);
        Invoke("down", 0.032f);
    }
    void down()
    {
        transform.localScale -= new Vector3(0.05f, 0.01f, 0);
        Invoke("zero", 0.05f);
    }
    void zero()
    {
        transform.localScale = new Vector3(1, 1.124121f, 1);
    }
    void wait()
    {
        ani.SetFloat("emotion", 1);
    }
    /// <summary>
    /// Each Die shrinks both axes by 0.05, and dieB regrows x by 0.03 and y by 0.06 after 0.1 s.
    /// Over the six calls the net change is -0.12 on x and +0.06 on y.
    /// </summary>
    void Die()
    {
        transform.localScale -= new Vector3(0.05f, 0.05f, 0);
        Invoke("dieB", 0.1f);
    }
    void dieB()
    {
        transform.localScale += new Vector3(0.03f, 0.06f, 0);
    }

    /// <summary>
    /// In total, x grows by 0.51 and y by 0.06 over 0.2 s before des runs.
    /// </summary>
    void boom()
    {
        Invoke("boomB", 0);
        Invoke("boomB", 0.03f);
        Invoke("boomB", 0.05f);
        Invoke("boomB", 0.1f);
        Invoke("boomB", 0.2f);
        transform.localScale += new Vector3(0.01f, 0.01f, 0);
    }
    void boomB()
    {
        transform.localScale += new Vector3(0.1f, 0.01f, 0);
    }
    /// <summary>
    /// The pool grows by 50 per death, so DieCount 1 gives 350. The up queued for 1 s ends in zero,
    /// which undoes the Die and boom scaling. unlock spawns only when DieCount reaches exactly 5.
    /// </summary>
    void des()
    {
        Instantiate(flashGO, new Vector3(0, 0, 0), transform.rotation);
        ani.SetFloat("emotion", 1);
        Invoke("up", 1f);
        Debug.Log("성공");
        DieCount++;
        point = 300 + DieCount * 50;
        maxPoint = 300 + DieCount * 50;
        dying = 0;
        transform.localScale -= new Vector3(0.1f, 0.01f, 0);
        Invoke("create", 0.1f);
        if (DieCount == 5)
        {
            Instantiate(unlock, new Vector3(0, 0, 0), transform.rotation);
        }
    }
    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        // If R is pressed during the death chain, des still increments DieCount afterwards, to 1,
        // and sets the pool to 350.
        if (Input.GetKeyDown(KeyCode.R)) //Reset key
        {
            DieCount = 0;
            point = 300;
            maxPoint = 300;
            Instantiate(flashGO, new Vector3(0, 0, 0), transform.rotation);
            ani.SetFloat("emotion", 1);
        }
        // Because this is saved every frame, the next Start resumes from the last DieCount seen.
        PlayerPrefs.SetInt("DieCount", DieCount);
        PlayerPrefs.Save();
    }
    void Start()
    {
        // GetInt returns 0 when nothing is stored. RandomCreate is still 0 here, so the ddada
        // queued below matches no range and spawns nothing.
        DieCount = PlayerPrefs.GetInt("DieCount");
        ani.SetFloat("emotion", 1);
        Invoke("ddada", 0.1f);
    }
    /// <summary>
    /// create is only reached from des, so DieCount is at least 1. The ceiling rises by 50 per
    /// death up to 350. For example, DieCount 3 rolls 1..150, which reaches glass blocks but not
    /// castles, trees or water islands.
    /// </summary>
    void create() //in game create
    {
        if (DieCount == 1)
        {
            RandomCreate = Random.Range(1, 50 + 1);
            Invoke("ddada", 0.1f);
        }
        if (DieCount == 2)
        {
            RandomCreate = Random.Range(1, 100 + 1);
            Invoke("ddada", 0.1f);
        }
        if (DieCount == 3)
        {
            RandomCreate = Random.Range(1, 150 + 1);
            Invoke("ddada", 0.1f);
        }
        if (DieCount == 4)
        {
            RandomCreate = Random.Range(1, 200 + 1);
            Invoke("ddada", 0.1f);
        }
        if (DieCount == 5)
        {
            RandomCreate = Random.Range(1, 250 + 1);
            Invoke("ddada", 0.1f);
        }
        if (DieCount == 6)
        {
            RandomCreate = Random.Range(1, 300 + 1);
            Invoke("ddada", 0.1f);
        }
        if (DieCount >= 7)
        {
            RandomCreate = Random.Range(1, 350 + 1);
            Invoke("ddada", 0.1f);
        }
    }

    /// <summary>
    /// Both 146..150 and 151..170 spawn glassblcokO, at y 4 and y 3, and both count into
    /// glassblcoks, which Awake respawns at y 4. For example, a roll of 130 spawns DirtIslandOB at
    /// (RandomX, 6).
    /// </summary>
    void ddada() //creat & random function
    {
        if (RandomCreate >= 1 && RandomCreate <= 20)
        {
            Instantiate(stoneclone, new Vector3(0, 0, 0), transform.rotation);
            Stones++;
        }
        if (RandomCreate >= 21 && RandomCreate <= 45)
        {
            Instantiate(meteorO, new Vector3(0, 0, 0), transform.rotation);
            meteors++;
        }
        if (RandomCreate >= 46 && RandomCreate <= 50)
        {
            Instantiate(meteorOB, new Vector3(0, 0, 0), transform.rotation);
            meteorsB++;
        }
        if (RandomCreate >= 51 && RandomCreate <= 70)
        {
            Instantiate(DiamondStoneO, new Vector3(0, 0, 0), transform.rotation);
            diamondstones++;
        }
        if (RandomCreate >= 71 && RandomCreate <= 90)
        {
            Instantiate(DiamondDarkStoneO, new Vector3(0, 0, 0), transform.rotation);
            diamondblackStones++;
        }
        if (RandomCreate >= 91 && RandomCreate <= 100)
        {
            Instantiate(UFOO, new Vector3(RandomX, 0, 0), transform.rotation);
            UFOs++;
        }
        if (RandomCreate >= 101 && RandomCreate <= 120)
        {
            Instantiate(DirtIslandO, new Vector3(RandomX, 5, 0), transform.rotation);
            dirtislands++;
        }
        if (RandomCreate >= 121 && RandomCreate <= 145)
        {
            Instantiate(DirtIslandOB, new Vector3(RandomX, 6, 0), transform.rotation);
            flowerdirtislands++;
        }
        if (RandomCreate >= 146 && RandomCreate <= 150)
        {
            Instantiate(glassblcokO, new Vector3(RandomX, 4, 0), transform.rotation);
            glassblcoks++;
        }
        if (RandomCreate >= 151 && RandomCreate <= 170)
        {
            Instantiate(glassblcokO, new Vector3(RandomX, 3, 0), transform.rotation);
            glassblcoks++;
        }
        if (RandomCreate >= 171 && RandomCreate <= 195)
        {
            Instantiate(glassblcokOB, new Vector3(0, 0, 0), transform.rotation);
            flowerglassblcoks++;
        }
        if (RandomCreate >= 196 && RandomCreate <= 200)
        {
            Instantiate(CascleO, new Vector3(0, 0, 0), transform.rotation);
            cascles++;
        }
        if (RandomCreate >= 201 && RandomCreate <= 250)
        {
            Instantiate(treeO, new Vector3(RandomX, 3, 0), transform.rotation);
            trees++;
        }
        if (RandomCreate >= 251 && RandomCreate <= 300)
        {
            Instantiate(treeOB, new Vector3(RandomX, 2, 0), transform.rotation);
            treeBs++;
        }
        if (RandomCreate >= 301 && RandomCreate <= 350)
        {
            Instantiate(waterIslandOB, new Vector3(RandomX, RandomY, 0), transform.rotation);
            waterislands++;
        }
    }
}
