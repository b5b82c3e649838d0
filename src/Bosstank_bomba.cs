/*
 * Loads the tank bomb prefab on Start; each Atirar drops two bombs, the one from Ls1 drifting
 * right and the one from Ls2 drifting left, and both are removed after 6 s.
 */
using UnityEngine;

// Tiro de bomba do Boss do tanque
public class Bosstank_bomba : MonoBehaviour
{
    GameObject Tiro;
    public GameObject Ls1;
    public GameObject Ls2;

    // Use this for initialization
    void Start()
    {
        Tiro = Resources.Load("Prefab/Boss/fase1/tirob", typeof(GameObject)) as GameObject;
    }

    public void Atirar()
    {
        //gera o tiro saindo da ponta da espingarda
        GameObject bala1 = Instantiate(Tiro, Ls1.transform.position, Quaternion.identity);
        //aplica uma força                                      
        bala1.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(1f, -4f, 0f);
        Destroy(bala1, 6f);

        GameObject bala2 = Instantiate(Tiro, Ls2.transform.position, Quaternion.identity);
        // Mirrors the first bomb: same downward speed, opposite sideways drift.
        bala2.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(-1f, -4f, 0f);
        Destroy(bala2, 6f);
    }
}
