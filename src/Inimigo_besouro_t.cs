/*
 * Explosive enemy that starts in one of four lanes at height 14.2 with one of three looks, then
 * zigzags once it is low enough. Explodir and Destruir work like those of the other explosive
 * enemies.
 */
using UnityEngine;

public class Inimigo_besouro_t : MonoBehaviour, IInimigoExplosivel
{
    Controle_Som_efeitos SFX_game;
    int[] locais = new int[] { -3, -1, 1, 3 };

    int leva;

    int velx = 2;
    // Start is called before the first frame update
    void Start()
    {
        SFX_game = GameObject.FindGameObjectWithTag("Sons_Game").GetComponent<Controle_Som_efeitos>();

        int rand = Random.Range(0, locais.Length);
        transform.position = new Vector3(locais[rand], 14.2f, 0);

        // A roll of 0 keeps the default look, while 1 and 2 trigger V2 and V3, each with a
        // one-in-three chance.
        int visual = Random.Range(0, 3);

        if (visual == 1)
        {
            GetComponent<Animator>().SetTrigger("V2");
        }

        if (visual == 2)
        {
            GetComponent<Animator>().SetTrigger("V3");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Below y = 2 it drifts down at 1.1 units per second while moving sideways at velx. It
        // bounces between x = -2.5 and 2.5 because the checks below flip the sign of velx.
        if (transform.position.y < 2)
        {
            GetComponent<Rigidbody2D>().linearVelocity = new Vector2(velx, -1.1f);
        }

        if (transform.position.x < -2.5f)
        {
            velx = 2;
        }

        if (transform.position.x > 2.5f)
        {
            velx = -2;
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
