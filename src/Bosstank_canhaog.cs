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
        Vector3 posicao1 = new Vector3(Ls1.transform.position.x, Ls1.transform.position.y, Ls1.transform.position.z);
        GameObject bala1 = Instantiate(Tiro, posicao1, Quaternion.identity);
        //aplica uma força                                      
        bala1.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(-0.5f, -4f, 0f);
        Destroy(bala1, 6f);

        Vector3 posicao2 = new Vector3(Ls2.transform.position.x, Ls2.transform.position.y, Ls2.transform.position.z);
        GameObject bala2 = Instantiate(Tiro, posicao2, Quaternion.identity);
        // Half a unit sideways for every 4 down, a narrower spread than the bomb's.
        bala2.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(0.5f, -4f, 0f);
        Destroy(bala2, 6f);
    }
}
