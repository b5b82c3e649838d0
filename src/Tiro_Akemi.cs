/*
 * Fires a three-shot spread whose strength depends on the up_vermelho upgrade level. Start loads
 * the bullet prefab from Resources, reads the level and fills dano, velocidade and duracao from
 * the level table. Atirar spawns a straight shot and two diagonal shots from LocalSaida. Each shot
 * gets its damage, color and type set right after it is created, and is destroyed after duracao
 * seconds. The level is read only once in Start, so a later upgrade applies only to a new
 * instance.
 */
using UnityEngine;

public class Tiro_Akemi : MonoBehaviour
{
    public GameObject Tiro;
    public GameObject LocalSaida;

    float dano;
    float velocidade;
    float duracao;

    public int level;

    // Start is called before the first frame update
    void Start()
    {
        // The loaded prefab replaces whatever was set in the Inspector.
        Tiro = Resources.Load("Prefab/TiroMoto/tiro_akemi", typeof(GameObject)) as GameObject;

        // A missing key reads as 0, which gives the level 0 stats.
        level = PlayerPrefs.GetInt("up_vermelho");

        Dados();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Atirar()
    {
        // Fields are set right after Instantiate, so they are in place before the bullet's own
        // Start runs.
        GameObject t = Instantiate(Tiro, LocalSaida.transform.position, Quaternion.identity);
        t.GetComponent<Tiro>().velocidade = new Vector3(0.0f, 2.0f, 0.0f);
        t.GetComponent<Tiro>().cor_tiro = 1;
        t.GetComponent<Tiro>().tiro_dano = dano;
        // The bullet's lifetime is the level's duracao: 3.0 s at level 0 and 4.6 s at level 10.
        Destroy(t, duracao);

        GameObject t2 = Instantiate(Tiro, LocalSaida.transform.position, Quaternion.identity);
        // The two side shots use x = -1.4 and x = +1.4 with the same y = 2.0, so they spread out
        // evenly to each side.
        t2.GetComponent<Tiro>().velocidade = new Vector3(-1.4f, 2.0f, 0.0f);
        t2.GetComponent<Tiro>().cor_tiro = 3;
        t2.GetComponent<Tiro>().tipo_tiro = 3;
        t2.GetComponent<Tiro>().tiro_dano = dano;
        Destroy(t2, duracao);

        GameObject t3 = Instantiate(Tiro, LocalSaida.transform.position, Quaternion.identity);
        t3.GetComponent<Tiro>().velocidade = new Vector3(1.4f, 2.0f, 0.0f);
        t3.GetComponent<Tiro>().cor_tiro = 3;
        t3.GetComponent<Tiro>().tipo_tiro = 3;
        t3.GetComponent<Tiro>().tiro_dano = dano;
        Destroy(t3, duracao);
    }

    public void TocarMusica()
    {
        gameObject.GetComponent<AudioSource>().Play();
    }

    private void Dados()
    {
        // The table covers levels 0 to 10. Damage rises slowly up to level 8 and then jumps at
        // levels 9 and 10.
        switch(level)
        {
            case 0:
                dano = 0.35f;
                velocidade = 2.0f;
                duracao = 3.0f;
                break;
            case 1:
                dano = 0.5f;
                velocidade = 2.0f;
                duracao = 3.1f;
                break;
            case 2:
                dano = 0.55f;
                velocidade = 2.0f;
                duracao = 3.2f;
                break;
            case 3:
                dano = 0.6f;
                velocidade = 2.0f;
                duracao = 3.3f;
                break;
            case 4:
                dano = 0.65f;
                velocidade = 2.0f;
                duracao = 3.5f;
                break;
            case 5:
                dano = 0.7f;
                velocidade = 2.0f;
                duracao = 3.6f;
                break;
            case 6:
                dano = 0.8f;
                velocidade = 2.0f;
                duracao = 3.7f;
                break;
            case 7:
                dano = 0.9f;
                velocidade = 2.0f;
                duracao = 3.8f;
                break;
            case 8:
                dano = 1.0f;
                velocidade = 2.0f;
                duracao = 3.9f;
                break;
            case 9:
                dano = 1.5f;
                velocidade = 2.3f;
                duracao = 4.2f;
                break;
            case 10:
                dano = 2.0f;
                velocidade = 2.6f;
                duracao = 4.6f;
                break;
            // Any level outside 0 to 10 gets the level 8 stats.
            default:
                dano = 1.0f;
                velocidade = 2.0f;
                duracao = 3.9f;
                break;
        }
    }
}
