/*
 * Loads the pumpkin shot prefab on Start; each Atirar spawns one shot at this object's position,
 * falling straight down.
 */
using UnityEngine;

// Uma bala por ataque da abobora (cai reto)

public class BossAboboraTiro : MonoBehaviour
{
    GameObject Tiro;

    void Start()
    {
        Tiro = Resources.Load("Prefab/Boss/Halloween/aboboraTiroBoss", typeof(GameObject)) as GameObject;
    }

    // A bala sai da posição deste objeto
    public void Atirar()
    {
        GameObject bala = Instantiate(Tiro, transform.position, Quaternion.identity);
        // Moves 4 units per second downward and is removed after 2 s.
        bala.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(0f, -4f, 0f);
        Destroy(bala, 2f);
    }
}
