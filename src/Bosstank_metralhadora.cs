/*
 * Fires one machine gun round per Atirar, straight down from Ls at 4 units per second; each round
 * is removed after 6 s.
 */
using UnityEngine;

// Tiro da metralhadora do Boss do tanque
public class Bosstank_metralhadora : MonoBehaviour
{
    GameObject Tiro;
    public GameObject Ls;

    // Use this for initialization
    void Start()
    {
        // Loaded once on Start; every Atirar instantiates this same prefab.
        Tiro = Resources.Load("Prefab/Boss/fase1/tiro_mt", typeof(GameObject)) as GameObject;
    }

    public void Atirar()
    {
        //gera o tiro saindo da ponta da espingarda
        GameObject bala = Instantiate(Tiro, Ls.transform.position, Quaternion.identity);
        //aplica uma força                                      
        bala.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(0f, -4f, 0f);
        Destroy(bala, 6f);
    }
}
