using UnityEngine;

public class critical : MonoBehaviour
{
    int Z;

    void Awake()
    {   //Z가 바뀌면 순간이동 하기 때문에 그걸 호출 횟수를 늘려서 느리게 만드는 방식
        Invoke("ring", 0.02f);
        Invoke("ring", 0.04f);
        Invoke("ring", 0.06f);
        Invoke("ring", 0.08f);
        Invoke("ring", 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        // Z is rerolled every frame within -10..10 degrees, and each ring snaps the rotation to
        // its latest value.
        Z = Random.Range(-10, 11);
    }
    void ring()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, Z));
    }
}
