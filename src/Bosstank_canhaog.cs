/*
 * Loads the big cannon shot on Start; each Atirar fires one shot from each muzzle, Ls1's drifting
 * left and Ls2's drifting right, and both are removed after 6 s.
 */
using UnityEngine;

// Tiro do canhao grosso do Boss do tanque
public class Bosstank_canhaog : MonoBehaviour
{
    GameObject Tiro;
    public GameObject Ls1;
    public GameObject Ls2;

    // Use this for initialization
    void Start()
    {
        Tiro = Resources.Load("Prefab/Boss/fase1/tiroc", typeof(GameObject)) as GameObject;
    }

    public void Atirar()
    {
        //gera o tiro saindo da ponta da espingarda
        GameObject bala1 = Instantiate(Tiro, Ls1.transform.position, Quaternion.identity);
        //aplica uma força                                      
        bala1.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(-0.5f, -4f, 0f);
        Destroy(bala1, 6f);

        GameObject bala2 = Instantiate(Tiro, Ls2.transform.position, Quaternion.identity);
        // Half a unit sideways for every 4 down, a narrower spread than the bomb's.
        bala2.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(0.5f, -4f, 0f);
        Destroy(bala2, 6f);
    }
}
