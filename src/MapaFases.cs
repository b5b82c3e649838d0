/*
 * Shows the stage map. Each stop refreshes its own flag, and the rider sprite is placed on the
 * last stop reached. If a new stop has opened since the previous visit, the rider rides up the
 * road while the scroll view follows. Clicking an unlocked stop opens its card and stores the
 * chosen stage, which Jogar, AbrirRanking and FecharCartao then read. The paradas array is indexed
 * by FaseId value, so stop i must belong to stage i.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Mapa de fases: estrada até as fases, bandeira de cada parada, cartão do
/// chefe e ranking. O jogador começa na última fase alcançada.
/// </summary>
public class MapaFases : MonoBehaviour
{
    public ScrollRect rolagem;
    public RectTransform conteudo;
    public ParadaFase[] paradas;
    public RectTransform piloto;
    public Image imagemPiloto;
    public Sprite[] motos;
    public Sprite[] motosHalloween;   // Trocadas quando as roupas de Halloween estão ligadas

    [Header("Cartão da fase")]
    public GameObject cartao;
    public Text cartaoNome;
    public Text cartaoChefe;
    public Text cartaoRecorde;
    public Image cartaoImagem;
    public ListaRanking cartaoRanking;
    public PainelRanking painelRanking;
    public Button botaoJogar;

    private FaseId escolhida;

    void Start()
    {
        // Subir's ride and WaitForSeconds run on scaled time, so a timeScale left at zero would
        // freeze the rider.
        Time.timeScale = 1f;
        Som.AplicarTudo();
        cartao.SetActive(false);

        bool halloween = GuardaRoupa.Escolhida(Sessao.Heroi) == Roupa.Halloween;
        imagemPiloto.sprite = (halloween ? motosHalloween : motos)[Sessao.Heroi];

        foreach (ParadaFase parada in paradas) parada.Atualizar();

        // ParadaAtual is used directly as an index into paradas, and its button becomes the first
        // item that gamepad navigation selects.
        int alvo = (int)Progresso.ParadaAtual;
        NavegacaoUI.Preferido = paradas[alvo].GetComponent<Button>();

        // Começa na parada anterior e sobe até a atual quando há uma fase nova
        int de = Mathf.Clamp(PlayerPrefs.GetInt("parada_atual", 0), 0, alvo);
        // Saving the target now makes the climb play only once, because the next visit reads alvo
        // back and de equals ate. Example: a saved 2 with alvo 4 rides from stop 2 to stop 4,
        // while a saved 6 with alvo 4 clamps to 4 and there is no ride.
        PlayerPrefs.SetInt("parada_atual", alvo);

        StartCoroutine(Subir(de, alvo));
    }

    Vector2 Lugar(int parada)
    {
        // The rider stands 150 units below the flag's anchored position.
        return paradas[parada].GetComponent<RectTransform>().anchoredPosition + new Vector2(0, -150);
    }

    IEnumerator Subir(int de, int ate)
    {
        // Waits one frame before reading positions and rect heights.
        yield return null;

        Vector2 inicio = Lugar(de);
        Vector2 fim = Lugar(ate);
        piloto.anchoredPosition = inicio;
        Centralizar(inicio.y);

        if (de != ate)
        {
            yield return new WaitForSeconds(0.6f);
            // t grows by deltaTime/1.8, so the ride takes about 1.8 seconds, and SmoothStep eases
            // both ends.
            for (float t = 0; t < 1; t += Time.deltaTime / 1.8f)
            {
                Vector2 posicao = Vector2.Lerp(inicio, fim, Mathf.SmoothStep(0, 1, t));
                piloto.anchoredPosition = posicao;
                Centralizar(posicao.y);
                yield return null;
            }
        }

        // This loop never ends: after arriving, the rider bobs 6 units up and down around fim
        // until the scene unloads.
        while (true)
        {
            piloto.anchoredPosition = fim + Vector2.up * Mathf.Sin(Time.time * 3) * 6;
            yield return null;
        }
    }

    void Centralizar(float y)
    {
        float altura = conteudo.rect.height;
        float janela = rolagem.viewport.rect.height;
        // Content no taller than the viewport cannot scroll, and the division below would be by
        // zero or a negative number.
        if (altura <= janela) return;

        // Maps y, offset by 40% of the viewport height, onto the scrollable range. Example:
        // content 3000, viewport 1000 and y 1400 give (1400 - 400) / 2000 = 0.5.
        rolagem.verticalNormalizedPosition =
            Mathf.Clamp01((y - janela * 0.4f) / (altura - janela));
    }

    public void MostrarParada(ParadaFase parada)
    {
        Centralizar(parada.GetComponent<RectTransform>().anchoredPosition.y);
    }

    public void AbrirCartao(ParadaFase parada)
    {
        if (!Progresso.Liberada(parada.fase))
        {
            parada.Tremer();
            return;
        }

        escolhida = parada.fase;
        InfoFase info = Fases.Info(escolhida);
        cartaoNome.text = info.nome;
        // The endless stage shows the translated boss text alone; the other stages prefix it with
        // the boss label.
        cartaoChefe.text = escolhida == FaseId.Infinita
            ? Idioma.T(info.chefe)
            : Idioma.T("CHEFE: {0}", Idioma.T(info.chefe));
        cartaoRecorde.text = Idioma.T("SEU RECORDE: {0}", Progresso.Recorde(escolhida).ToString("N0"));
        cartaoImagem.sprite = parada.imagemChefe;
        cartao.SetActive(true);
        NavegacaoUI.Preferido = botaoJogar;

        cartaoRanking.Carregar(escolhida, false);

        // A null selection means the player is using the pointer, so the selection is left alone.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            // Com a navegação em uso, a seleção passa para o botão de jogar
            EventSystem.current.SetSelectedGameObject(botaoJogar.gameObject);
        }
    }

    public void FecharCartao()
    {
        cartao.SetActive(false);
        // A parada escolhida continua selecionada: o jogador segue de onde estava
        NavegacaoUI.Preferido = paradas[(int)escolhida].GetComponent<Button>();
    }

    public void Jogar()
    {
        // escolhida is set only by AbrirCartao; before any card opens it holds FaseId's default
        // value.
        SceneManager.LoadScene(Fases.Info(escolhida).cena);
    }

    public void AbrirRanking()
    {
        painelRanking.Abrir(escolhida);
    }

    public void Voltar()
    {
        SceneManager.LoadScene(Fases.CenaMenu);
    }
}
