/*
 * Plays the end-of-run tally as a chain of coroutines. Mostrar starts Animar, which stamps the
 * title, slides in one row per score part and counts the total up after each, then shows the
 * record, keys, ranking and buttons. A click or confirm during the tally sets pular, which makes
 * every Passo-timed step run eight times faster. Afterwards the score is sent to the online
 * ranking; without a saved nickname, only the top rows load and the field waits for
 * ConfirmarApelido.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tela de resultado da fase: ficha de motos, carimbo de pontos, chaves, ranking online
/// e botões de repetir/sair. Pular a contagem: toque, clique ou confirmar.
/// </summary>
public class TelaResultado : MonoBehaviour
{
    [Header("Letreiro")]
    public Text titulo;
    public Text subtitulo;
    public LinhaResultado[] linhas;
    public Text total;
    public GameObject seloRecorde;

    [Header("Pilotos e chaves")]
    public Image[] fotosPilotos;
    public Sprite[] rostos;
    public CanvasGroup painelChaves;
    public Text textoChaves;

    [Header("Ranking")]
    public CanvasGroup painelRanking;
    public ListaRanking lista;
    public InputField campoApelido;

    [Header("Botões e som")]
    public CanvasGroup botoes;
    public AudioSource somLinha;
    public AudioSource somFinal;

    const int LinhasComApelido = 2;    // Linhas do ranking mostradas enquanto falta o apelido

    ResultadoPartida dados;
    /// <summary>
    /// The next free entry of linhas. Each NovaLinha takes one, up to seven when both the endless
    /// and victory branches run, so linhas needs that many entries.
    /// </summary>
    int proximaLinha;
    /// <summary>
    /// Set by Update during the tally; while it is true, Passo runs eight times faster.
    /// </summary>
    bool pular;
    bool animando;

    public void Mostrar(ResultadoPartida resultado)
    {
        dados = resultado;
        gameObject.SetActive(true);
        StartCoroutine(Animar());
    }

    void Update()
    {
        if (animando && (Input.GetMouseButtonDown(0) || Controles.ApertouConfirmar()))
            pular = true;
    }

    IEnumerator Animar()
    {
        animando = true;
        proximaLinha = 0;
        pular = false;
        bool infinita = dados.fase == FaseId.Infinita;

        // Everything starts hidden so the tally builds up from an empty card.
        foreach (LinhaResultado linha in linhas) linha.gameObject.SetActive(false);
        foreach (Image rosto in fotosPilotos) rosto.transform.parent.gameObject.SetActive(false);
        seloRecorde.SetActive(false);
        Esconder(painelChaves);
        Esconder(painelRanking);
        Esconder(botoes);

        total.text = "0";
        titulo.text = Idioma.T(dados.venceu ? "FASE CONCLUÍDA!" : infinita ? "FIM DA ESTRADA" : "FIM DE JOGO");
        subtitulo.text = Fases.Info(dados.fase).nome;
        // Unlocking the Halloween outfits replaces the stage name in the subtitle.
        if (dados.liberouRoupas) subtitulo.text = Idioma.T("ROUPAS DE HALLOWEEN LIBERADAS!");

        yield return Carimbar(titulo.transform);

        // parcial holds the running value the count animates from. Example win: 1,000 base plus
        // 500 for the boss plus 200 for speed gives 1,700; x3 bikes gives 5,100; no damage x2
        // counts up to 10,200.
        int parcial = dados.pontosBase;
        yield return NovaLinha(Idioma.T("PONTOS"), dados.pontosBase.ToString("N0"));
        yield return ContarTotal(0, parcial);

        if (infinita)
        {
            yield return NovaLinha(Idioma.T("DISTÂNCIA"), dados.distancia.ToString("0.00") + " KM");
            yield return NovaLinha(Idioma.T("MINI-CHEFES: {0}", dados.miniChefes), "+" + dados.bonusMiniChefes.ToString("N0"));
            yield return ContarTotal(parcial, parcial + dados.bonusMiniChefes);
            parcial += dados.bonusMiniChefes;
        }

        if (dados.venceu)
        {
            yield return NovaLinha(Idioma.T("CHEFE DERROTADO"), "+" + dados.BonusVitoria.ToString("N0"));
            yield return ContarTotal(parcial, parcial + dados.BonusVitoria);
            parcial += dados.BonusVitoria;

            yield return NovaLinha(Idioma.T("RAPIDEZ: {0} s", (int)dados.tempoChefe), "+" + dados.BonusTempo.ToString("N0"));
            yield return ContarTotal(parcial, parcial + dados.BonusTempo);
            parcial += dados.BonusTempo;

            yield return NovaLinha(Idioma.T("MOTOS NO FINAL"), "x" + dados.MultMotos);
            yield return MostrarPilotos();
            yield return ContarTotal(parcial, parcial * dados.MultMotos);
            parcial *= dados.MultMotos;

            if (dados.semDano)
            {
                yield return NovaLinha(Idioma.T("SEM NENHUM DANO"), "x" + dados.MultSemDano);
                yield return ContarTotal(parcial, parcial * dados.MultSemDano);
            }
        }

        // The shown figure is replaced by dados.Total, so the stamped total comes from the result
        // itself.
        total.text = dados.Total.ToString("N0");
        yield return Carimbar(total.transform);
        if (somFinal != null) somFinal.Play();

        if (dados.recorde)
        {
            seloRecorde.SetActive(true);
            yield return Carimbar(seloRecorde.transform);
        }

        if (dados.chaves > 0)
        {
            textoChaves.text = Idioma.T("+{0} DE CADA", dados.chaves);
            yield return Aparecer(painelChaves);
        }

        // Clearing animando here stops later clicks from setting pular.
        animando = false;
        Som.AplicarTudo();
        MostrarRanking();
        // The ranking panel fades in alongside the buttons rather than before them.
        StartCoroutine(Aparecer(painelRanking));
        yield return Aparecer(botoes);
    }

    void MostrarRanking()
    {
        bool semApelido = RankingServico.Apelido.Length == 0;
        campoApelido.gameObject.SetActive(semApelido);
        // Sem apelido, mostra só o topo do ranking
        lista.Limite = semApelido ? LinhasComApelido : int.MaxValue;

        // Without a nickname nothing is sent yet; ConfirmarApelido sends the score later.
        if (semApelido) lista.Carregar(dados.fase, false);
        else EnviarPontos();
    }

    // Botão Confirmar do campo
    public void ConfirmarApelido(string texto)
    {
        string limpo = RankingServico.LimparApelido(texto);
        // Input that cleans down to nothing is ignored, and the field stays open.
        if (limpo.Length == 0) return;

        RankingServico.Apelido = limpo;
        campoApelido.gameObject.SetActive(false);
        // Once a nickname is set, the list is no longer capped at LinhasComApelido rows.
        lista.Limite = int.MaxValue;
        EnviarPontos();
    }

    void EnviarPontos()
    {
        lista.Carregando();
        RankingServico.Instancia.Enviar(dados, r =>
        {
            // The answer may arrive after this screen is destroyed; the Unity null check then
            // skips the update.
            if (this != null) lista.Mostrar(r);
        });
    }

    IEnumerator NovaLinha(string nome, string valor)
    {
        LinhaResultado linha = linhas[proximaLinha++];
        linha.nome.text = nome;
        linha.valor.text = valor;
        linha.gameObject.SetActive(true);
        if (somLinha != null) somLinha.Play();

        RectTransform corpo = linha.corpo;
        for (float t = 0; t < 1; t += Passo(0.25f))
        {
            // At t = 0.5 the row is already 87.5% of the way in (1 - 0.5³).
            float progresso = 1 - Mathf.Pow(1 - t, 3);     // Sai veloz e desacelera na parada
            // Slides in from 700 units to the left while fading in, over 0.25 s.
            corpo.anchoredPosition = new Vector2(Mathf.Lerp(-700, 0, progresso), 0);
            linha.grupo.alpha = progresso;
            yield return null;
        }
        // Snaps to the exact end state, since the loop stops before t reaches 1.
        corpo.anchoredPosition = Vector2.zero;
        linha.grupo.alpha = 1;

        yield return Esperar(0.15f);
    }

    IEnumerator MostrarPilotos()
    {
        for (int i = 0; i < fotosPilotos.Length && i < dados.pilotos.Count; i++)
        {
            // rostos is indexed by pilot number, and only as many faces are shown as both the
            // photo slots and the pilots allow.
            fotosPilotos[i].sprite = rostos[dados.pilotos[i]];
            Transform caixa = fotosPilotos[i].transform.parent;
            caixa.gameObject.SetActive(true);
            if (somLinha != null) somLinha.Play();
            yield return Carimbar(caixa);     // O rosto pousa com carimbo de 0,22s
        }
    }

    IEnumerator ContarTotal(int de, int ate)
    {
        for (float t = 0; t < 1; t += Passo(0.5f))
        {
            // The int cast truncates, so the count only reaches ate through the assignment after
            // the loop.
            total.text = ((int)Mathf.Lerp(de, ate, t)).ToString("N0");
            yield return null;
        }
        total.text = ate.ToString("N0");
    }

    IEnumerator Carimbar(Transform alvo)
    {
        for (float t = 0; t < 1; t += Passo(0.22f))
        {
            // Squaring t keeps the stamp large at first and shrinks it fast near the end, from 1.8
            // to 1 in 0.22 s.
            alvo.localScale = Vector3.one * Mathf.Lerp(1.8f, 1, t * t);
            yield return null;
        }
        alvo.localScale = Vector3.one;
    }

    IEnumerator Aparecer(CanvasGroup grupo)
    {
        grupo.gameObject.SetActive(true);
        grupo.interactable = true;
        grupo.blocksRaycasts = true;
        // Uses unscaled time directly instead of Passo, so fades are not sped up by skipping; the
        // panel is clickable from the first frame.
        for (float t = 0; t < 1; t += Time.unscaledDeltaTime / 0.35f)
        {
            grupo.alpha = t;
            yield return null;
        }
        grupo.alpha = 1;
    }

    static void Esconder(CanvasGroup grupo)
    {
        grupo.alpha = 0;
        grupo.interactable = false;
        grupo.blocksRaycasts = false;
    }

    IEnumerator Esperar(float segundos)
    {
        // Going through Passo lets skipping shorten the pauses too.
        for (float t = 0; t < 1; t += Passo(segundos)) yield return null;
    }

    float Passo(float segundos)
    {
        // Example at 60 fps: a 0.25 s step gains about 0.067 per frame, so it lasts about 15
        // frames; while skipping it gains about 0.53 and lasts two frames.
        return Time.unscaledDeltaTime / segundos * (pular ? 8 : 1);
    }
}
