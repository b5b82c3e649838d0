/*
 * Explosive enemy that starts at height 9.2 in one of three lanes. Explodir and Destruir match
 * those of the other explosive enemies.
 */
using UnityEngine;

public class Inimigo_tank : MonoBehaviour, IInimigoExplosivel
{
    Controle_Som_efeitos SFX_game;
    int[] locais = new int[] { -2, 0, 2 };

    // Start is called before the first frame update
    void Start()
    {
        SFX_game = GameObject.FindGameObjectWithTag("Sons_Game").GetComponent<Controle_Som_efeitos>();

        int rand = Random.Range(0,locais.Length);
        transform.position = new Vector3(locais[rand], 9.2f,0);
    }

    // Update is called once per frame
    void Update()
    {
        // The velocity is rewritten every frame. At or above y = -2 the tank creeps down at 0.01
        // units per second, and once below -2 it descends at 2 units per second.
        if(transform.position.y < -2)
        {
            GetComponent<Rigidbody2D>().linearVelocity = new Vector2(0 , -2);
        }
        else
        {
            GetComponent<Rigidbody2D>().linearVelocity = new Vector2(0, -0.01f);
        }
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
