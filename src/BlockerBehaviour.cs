using UnityEngine;

public class BlockerBehaviour : MonoBehaviour
{
   

    public float speed =1;
    public Vector3 pos1;
    public Vector3 pos2;

    // Update is called once per frame
    void Update()
    {
        // PingPong keeps the factor in 0..1, so the object sweeps between pos1 and pos2; at speed
        // 1 one leg takes one second.
        transform.position = Vector3.Lerp(pos1, pos2, Mathf.PingPong(Time.time * speed, 1.0f));
    }
}
