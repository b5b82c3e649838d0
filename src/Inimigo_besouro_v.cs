/*
 * Explosive enemy placed in one of four lanes at height 14.2. Dano only plays a hit animation.
 * Explodir disables the collider, starts Explodiu and plays the explosion sound, and Destruir
 * removes the object.
 */
using UnityEngine;

public class Inimigo_besouro_v : MonoBehaviour, IInimigoExplosivel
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

    public void Dano()
    {
        GetComponent<Animator>().SetTrigger("Dano");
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
