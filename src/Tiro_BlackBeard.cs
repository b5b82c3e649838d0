/*
 * Fires one straight shot whose stats depend on the up_roxo upgrade level. Start loads the bullet
 * prefab from Resources, reads the level once and fills dano, velocidade and duracao from the
 * table. Atirar spawns the shot at LocalSaida, moving along y at the level's velocidade, and
 * destroys it after duracao seconds. An upgrade bought later takes effect only in a new instance.
 */
using UnityEngine;

public class Tiro_BlackBeard : MonoBehaviour
{
    public GameObject Tiro;
    public GameObject LocalSaida;

    float dano;
    float velocidade;
    float duracao;

    public int level;

    void Start()
    {
        Tiro = Resources.Load("Prefab/TiroMoto/tiro_blackbeard", typeof(GameObject)) as GameObject;

        // A missing key reads as 0, which gives the level 0 stats.
        level = PlayerPrefs.GetInt("up_roxo");

        Dados();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Atirar()
    {
        GameObject t = Instantiate(Tiro, LocalSaida.transform.position, Quaternion.identity);
        // The vertical speed comes from the level: 2.0 up to level 8, then 3.0 and 4.0 at levels 9
        // and 10.
        t.GetComponent<Tiro>().velocidade = new Vector3(0.0f, velocidade, 0.0f);
        t.GetComponent<Tiro>().tipo_tiro = 3;
        t.GetComponent<Tiro>().cor_tiro = 0;
        t.GetComponent<Tiro>().tiro_dano = dano;
        // The lifetime grows with the level, from 4.0 s at level 0 to 8.0 s at level 10.
        Destroy(t, duracao);
    }

    public void TocarMusica()
    {
        gameObject.GetComponent<AudioSource>().Play();
    }

    private void Dados()
    {
        // Levels 9 and 10 raise all three stats at once. Level 10 gives damage 7.0, speed 4.0 and
        // lifetime 8.0.
        switch(level)
        {
            case 0:
                dano = 1.0f;
                velocidade = 2.0f;
                duracao = 4.0f;
                break;
            case 1:
                dano = 1.5f;
                velocidade = 2.0f;
                duracao = 4.0f;
                break;
            case 2:
                dano = 2.0f;
                velocidade = 2.0f;
                duracao = 4.1f;
                break;
            case 3:
                dano = 2.5f;
                velocidade = 2.0f;
                duracao = 4.2f;
                break;
            case 4:
                dano = 3.0f;
                velocidade = 2.0f;
                duracao = 4.3f;
                break;
            case 5:
                dano = 3.3f;
                velocidade = 2.0f;
                duracao = 4.6f;
                break;
            case 6:
                dano = 3.6f;
                velocidade = 2.0f;
                duracao = 4.8f;
                break;
            case 7:
                dano = 3.8f;
                velocidade = 2.0f;
                duracao = 4.9f;
                break;
            case 8:
                dano = 4.0f;
                velocidade = 2.0f;
                duracao = 5.0f;
                break;
            case 9:
                dano = 5.0f;
                velocidade = 3.0f;
                duracao = 6.0f;
                break;
            case 10:
                dano = 7.0f;
                velocidade = 4.0f;
                duracao = 8.0f;
                break;
            // Any level outside 0 to 10 gets the level 8 stats.
            default:
                dano = 4.0f;
                velocidade = 2.0f;
                duracao = 5.0f;
                break;
        }
    }
}
