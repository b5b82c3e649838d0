/*
 * Explosive enemy that spawns in one of four lanes at height 14.2. When killed, it disables its
 * collider, plays the explosion sound, leaves a one-second explosion effect and removes itself at
 * once instead of waiting for an animation.
 */
using UnityEngine;

public class Inimigo_Caveira : MonoBehaviour, IInimigoExplosivel
{
    private static readonly int[] locais = new int[] { -3, -1, 1, 3 };

    Controle_Som_efeitos SFX_game;

    // Start is called before the first frame update

    void Start()
    {
        SFX_game = GameObject.FindGameObjectWithTag("Sons_Game").GetComponent<Controle_Som_efeitos>();

        int rand = Random.Range(0, locais.Length);
        transform.position = new Vector3(locais[rand], 14.2f, 0);
    }

    public void Explodir()
    {
        GetComponent<Collider2D>().enabled = false;
        SFX_game.Tocar_Explosao();
        GameObject explosao = Instantiate(Recursos.Prefab("Prefab/Feedback/Faisca_explosao"), transform.position, Quaternion.identity);
        Destroy(explosao, 1f);

        Destroy(gameObject);
    }
}
