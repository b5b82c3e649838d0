/*
 * Fires a shot straight down at 4 units per second from this object's position and plays the
 * parent's Ataque trigger; each shot lasts two seconds. The prefab loads in Start, so Atirar must
 * come after it.
 */
using UnityEngine;

public class Inimigo_abobora_tiro : MonoBehaviour
{

    private GameObject Tiro;
    public Animator paiAnim;
    // Start is called before the first frame update
    void Start()
    {
        Tiro = Resources.Load("Prefab/NovosInimigos/aboboraTIro") as GameObject;
    }

    public void Atirar()
    {
        GameObject bala = Instantiate(Tiro, transform.position, Quaternion.identity);
        paiAnim.SetTrigger("Ataque");

        bala.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(0f, -4f, 0);
        Destroy(bala, 2f);
    }
}
