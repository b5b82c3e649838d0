/*
 * Explosive enemy that starts in one of four lanes, x = -3, -1, 1 or 3, at height 14.2. Explodir
 * disables its collider, starts the Explodiu animation and plays the explosion sound. Destruir
 * removes the object, as Inimigo's two-second Destroy also does.
 */
using UnityEngine;

public class Inimigo_robo : MonoBehaviour, IInimigoExplosivel
{
    Controle_Som_efeitos SFX_game;

    int[] locais = new int[] { -3, -1, 1, 3 };
    // Start is called before the first frame update
    void Start()
    {
        SFX_game = GameObject.FindGameObjectWithTag("Sons_Game").GetComponent<Controle_Som_efeitos>();

        int rand = Random.Range(0, locais.Length);
        transform.position = new Vector3(locais[rand], 14.2f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Explodir()
    {
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Animator>().SetTrigger("Explodiu");
        SFX_game.Tocar_Explosao();
    }

    public void Destruir()
    {
        Destroy(gameObject);
    }
}
