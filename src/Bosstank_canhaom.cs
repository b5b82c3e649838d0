/*
 * Fires the tank's medium cannon shot straight down from Ls at 4 units per second; each shot is
 * removed after 6 s.
 */
using UnityEngine;

// Tiro do canhao medio do Boss do tanque
public class Bosstank_canhaom : MonoBehaviour
{
     GameObject Tiro;
    public GameObject Ls;

    // Use this for initialization
    void Start()
    {
        // The prefab is loaded once on Start and reused by every Atirar.
        Tiro = Resources.Load("Prefab/Boss/fase1/tiro_mc", typeof(GameObject)) as GameObject;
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
