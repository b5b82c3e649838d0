/*
 * Explosive enemy that keeps whatever position it is given. Explodir disables its collider, starts
 * the Explodiu animation and plays the explosion sound, and Destruir removes the object.
 */
using UnityEngine;

public class Inimigo_besouro_c2 : MonoBehaviour, IInimigoExplosivel
{
    Controle_Som_efeitos SFX_game;


    void Start()
    {
        SFX_game = GameObject.FindGameObjectWithTag("Sons_Game").GetComponent<Controle_Som_efeitos>();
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
