/*
 * Chooses three challenges and hands them to three Desafio cards. Start creates any missing keys
 * with -1 and draws challenges if desafio1 is still negative. It then passes the stored indexes to
 * the cards. Finally it asks Diario2 whether the day changed and, if so, draws again and clears
 * the collected flags. Indexes are drawn from Titulo of the Conquistas on this same object, with
 * three independent draws, so two cards may get the same achievement.
 */
using UnityEngine;

public class GerenciaConquistas : MonoBehaviour
{

    public Diario2 DataGame;


    [Header("Conquista 1")]
    public Desafio Con1;

    [Header("Conquista 2")]
    public Desafio Con2;

    [Header("Conquista 3")]
    public Desafio Con3;

    [Header("Desafios")]
    public int d1;
    public int d2;
    public int d3;

    public int tamanho_lista;

    // Start is called before the first frame update
    void Start()
    {

        // d1 to d3 are loaded only when the key already existed. Otherwise they keep their
        // Inspector values.
        if (!PlayerPrefs.HasKey("desafio1")){
            PlayerPrefs.SetInt("desafio1", -1);
        } else {
            d1 = PlayerPrefs.GetInt("desafio1");
        }

        if (!PlayerPrefs.HasKey("desafio2")){
            PlayerPrefs.SetInt("desafio2", -1);
        } else {
            d2 = PlayerPrefs.GetInt("desafio2");
        }

        if (!PlayerPrefs.HasKey("desafio3")){
            PlayerPrefs.SetInt("desafio3", -1);
        } else {
            d3 = PlayerPrefs.GetInt("desafio3");
        }

        if (!PlayerPrefs.HasKey("resdesafio1")){
            PlayerPrefs.SetInt("resdesafio1", -1);
        }

        if (!PlayerPrefs.HasKey("resdesafio2")){
            PlayerPrefs.SetInt("resdesafio2", -1);
        }

        if (!PlayerPrefs.HasKey("resdesafio3")){
            PlayerPrefs.SetInt("resdesafio3", -1);
        }


        // -1 marks challenges that were never drawn. On a first launch VerificaData also returns
        // true, so drawing happens twice.
        if (PlayerPrefs.GetInt("desafio1") < 0){
            GerarDesafios();
        }

        AtualizarLista();


        // gerar novo desafio
        if (DataGame.VerificaData() == true){
            NovosDesafios();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void GerarDesafios()
    {

        tamanho_lista = gameObject.GetComponent<Conquistas>().Titulo.Length;

        // gerar d1
        PlayerPrefs.SetInt("desafio1", Random.Range(0, tamanho_lista));


        // gerar d2
        PlayerPrefs.SetInt("desafio2", Random.Range(0, tamanho_lista));

        // gerar d3
        PlayerPrefs.SetInt("desafio3", Random.Range(0, tamanho_lista));

        // reseta info d1 matinal
        PlayerPrefs.SetInt("resdesafio1", -1);

        // reseta info d2 tarde
        PlayerPrefs.SetInt("resdesafio2", -1);

        // reseta info d3 noite
        PlayerPrefs.SetInt("resdesafio3", -1);

    }

    public void NovosDesafios()
    {

        GerarDesafios();
        AtualizarLista();

    }

    /// <summary>
    /// Must run after the indexes are stored, because each card reads its index back from
    /// PlayerPrefs.
    /// </summary>
    private void AtualizarLista()
    {
        Con1.NovaLista(PlayerPrefs.GetInt("desafio1"));
        Con2.NovaLista(PlayerPrefs.GetInt("desafio2"));
        Con3.NovaLista(PlayerPrefs.GetInt("desafio3"));

    }
}
