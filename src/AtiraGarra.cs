/*
 * Fires the scorpion claw's shot from the tip object Ls1; Desativa swaps the claw for its
 * destroyed version.
 */
using UnityEngine;

// Tiro da garra do scorpion
public class AtiraGarra : MonoBehaviour
{
    GameObject Tiro;
    public GameObject Ls1;

    // Boss Destruido
    public GameObject Destruido;

    // Use this for initialization
    void Start()
    {
        Tiro = Resources.Load("Prefab/Boss/fase2/tiroGarra", typeof(GameObject)) as GameObject;
    }

    public void Atirar()
    {
        //gera o tiro saindo da ponta da garra
        GameObject bala = Instantiate(Tiro, Ls1.transform.position, Quaternion.identity);
        // Moves 1 unit right for every 4 down and is removed after 6 s.
        bala.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(1f, -4f, 0f);
        Destroy(bala, 6f);
    }

    public void Desativa()
    {
        // The destroyed model is shown before this object hides itself.
        Destruido.SetActive(true);
        gameObject.SetActive(false);
    }
}
