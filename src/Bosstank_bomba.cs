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
        Vector3 posicao1 = new Vector3(Ls1.transform.position.x, Ls1.transform.position.y, Ls1.transform.position.z);
        GameObject bala1 = Instantiate(Tiro, posicao1, Quaternion.identity);
        //aplica uma força                                      
        bala1.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(1f, -4f, 0f);
        Destroy(bala1, 6f);

        Vector3 posicao2 = new Vector3(Ls2.transform.position.x, Ls2.transform.position.y, Ls2.transform.position.z);
        GameObject bala2 = Instantiate(Tiro, posicao2, Quaternion.identity);
        // Mirrors the first bomb: same downward speed, opposite sideways drift.
        bala2.GetComponent<Rigidbody2D>().linearVelocity = new Vector3(-1f, -4f, 0f);
        Destroy(bala2, 6f);
    }
}
