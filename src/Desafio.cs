/*
 * Drives one challenge card. Each frame it looks up the achievement at num_conquista in Lista,
 * then redraws the title, reward, the "done/goal" numbers, the bar width and the button label.
 * PegarRecompensa pays the reward once through Financeiro.AdicionaEstrela and stores a collected
 * flag under resdesafio1, 2 or 3, chosen by inDesafio. Start reads that flag back, so a reward
 * collected earlier stays collected after a reload. GerenciaConquistas chooses the achievement for
 * each card through NovaLista.
 */
using UnityEngine;
using UnityEngine.UI;

public class Desafio : MonoBehaviour
{
    [Header("Imagens")]
    public Sprite vazio;
    public Sprite cheio;

    public Image barra;

    [Header("Textos")]
    public Text titulo;
    public Text numeros;
    public Text recompensas;
    public Text pegar;

    [Header("Dados")]
    public bool recolhido;
    public bool completado;

    [Header("Desafio")]
    public int inDesafio;
    public Conquistas Lista;
    public int num_conquista;
    public float n_objetivo;
    public float n_atual;

    private Financeiro Banco;

    // Start is called before the first frame update
    void Start()
    {
        Banco = GameObject.FindGameObjectWithTag("GameController").GetComponent<Financeiro>();

        // GerenciaConquistas stores -1 in these keys when new challenges are drawn. Only the value
        // 1 means the reward was collected.
        if (inDesafio == 1 && PlayerPrefs.GetInt("resdesafio1") == 1){
            recolhido = true;
        }

        if (inDesafio == 2 && PlayerPrefs.GetInt("resdesafio2") == 1){
            recolhido = true;
        }

        if (inDesafio == 3 && PlayerPrefs.GetInt("resdesafio3") == 1){
            recolhido = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        AtualizaInfo();
        AtualizaDados();
    }

    /// <summary>
    /// Sets which achievement this card follows. AtualizaDados reads n_objetivo again every frame
    /// anyway.
    /// </summary>
    public void NovaLista(int num_novo)
    {
        num_conquista = num_novo;
        n_objetivo = Lista.Objetivo[num_conquista];


    }

    public void AtualizaDados()
    {
        n_objetivo = Lista.Objetivo[num_conquista];
        n_atual = Lista.Realizado[num_conquista];

        // The full bar is 275 units wide: with a goal of 10 and progress of 4, x = 275 / 10 * 4 =
        // 110.
        float x = 275.0f / n_objetivo * n_atual;

        numeros.text = n_atual.ToString() + "/" + n_objetivo.ToString();

        // Progress past the goal is capped, so 14 of 10 shows "10/10" at full width. A goal of 0
        // also lands here, because any progress is >= 0. This method never clears completado.
        if (n_atual >= n_objetivo){
            completado = true;
            numeros.text = n_objetivo.ToString() + "/" + n_objetivo.ToString();
            x = 275.0f;
        }

        barra.GetComponent<RectTransform>().sizeDelta = new Vector2(x, 30);
    }

    public void AtualizaInfo()
    {
        titulo.text = Idioma.Desafio(Lista.Titulo[num_conquista]);
        recompensas.text = "x" + Lista.Recompensa[num_conquista].ToString();

        // The button label has three states: Recolhido once paid, Recolher when complete but
        // unpaid, and Aguarde otherwise.
        if (!recolhido){
            if (completado){
                pegar.text = Idioma.T("Recolher");
            } else {
                pegar.text = Idioma.T("Aguarde");
            }
        } else {
            pegar.text = Idioma.T("Recolhido");
        }
    }

    public void PegarRecompensa()
    {
        // Both checks must pass before anything is paid, and recolhido is set before paying, so
        // repeated clicks credit the reward only once.
        if (!recolhido){
            if (completado){
                recolhido = true;

                Banco.AdicionaEstrela(Lista.Recompensa[num_conquista]);

                gameObject.GetComponent<Image>().sprite = cheio;

                // The flag is saved to PlayerPrefs so the collected state survives a restart.
                GravaResultado();

            }
        }
    }

    private void GravaResultado()
    {
        if (inDesafio == 1){
            PlayerPrefs.SetInt("resdesafio1", 1);
        }

        if (inDesafio == 2){
            PlayerPrefs.SetInt("resdesafio2", 1);
        }

        if (inDesafio == 3){
            PlayerPrefs.SetInt("resdesafio3", 1);
        }
    }
}
