/*
 * Spawns a shot at this object's position moving down at 4 units per second and removes it after
 * two seconds. The prefab loads in Start, so Atirar must come after it.
 */
using UnityEngine;

public class Inimigo_robo_tiro : MonoBehaviour
{

    private GameObject Tiro;

    // Start is called before the first frame update
    void Start()
    {
        Tiro = Resources.Load("Prefab/NovosInimigos/Robo_tirozaul") as GameObject;
    }

    public void Atirar()
    {
        GameObject bala = Instantiate(Tiro, transform.position, Quaternion.identity);
        bala.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(0f, -4f, 0);
        Destroy(bala, 2f);
    }
}
