/*
 * Fills one map stop from saved progress and works through its MapaFases reference. MapaFases
 * calls Atualizar on every stop at start, a click goes to AbrirCartao, and selecting the stop
 * scrolls the map to it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Bandeira de uma parada do mapa: mostra o chefe (em silhueta até liberada), o cadeado
/// e o recorde, e abre o cartão da fase quando clicada.
/// </summary>
public class ParadaFase : MonoBehaviour, ISelectHandler
{
    public FaseId fase;
    public MapaFases mapa;
    public Sprite imagemChefe;

    public Text nome;
    public Text recorde;
    public Text posicao;
    public Image chefe;
    public GameObject cadeado;
    public GameObject concluida;

    public void Atualizar()
    {
        bool liberada = Progresso.Liberada(fase);
        int melhor = Progresso.Recorde(fase);

        nome.text = Fases.Info(fase).nome;
        chefe.sprite = imagemChefe;
        // Fase bloqueada: o chefe aparece como silhueta
        chefe.color = liberada ? Color.white : new Color(0.15f, 0.1f, 0.2f, 1);
        cadeado.SetActive(!liberada);
        concluida.SetActive(Progresso.Concluida(fase));
        recorde.text = melhor > 0
            ? Idioma.T("RECORDE {0}", melhor.ToString("N0"))
            : Idioma.T(liberada ? "NOVA PARADA" : "BLOQUEADA");

        // Cleared first so nothing stale shows before the online answer arrives; stops without a
        // record never show a place.
        posicao.text = "";
        if (melhor > 0)
        {
            // Com recorde, busca a posição no ranking online
            RankingServico.Instancia.Buscar(fase, false, r =>
            {
                // The callback may arrive after the scene is gone. The Unity null check skips a
                // destroyed stop, and a place of zero or less is not shown.
                if (this != null && r.posicao > 0) posicao.text = Idioma.T("{0}º LUGAR", r.posicao);
            });
        }
    }

    public void Clicar()
    {
        mapa.AbrirCartao(this);
    }

    public void OnSelect(BaseEventData dados)
    {
        mapa.MostrarParada(this);
    }

    public void Tremer()
    {
        // Restarting keeps two shakes from fighting over the rotation on repeated clicks.
        StopAllCoroutines();
        StartCoroutine(AnimarTremor());
    }

    IEnumerator AnimarTremor()
    {
        for (float t = 0; t < 0.35f; t += Time.deltaTime)
        {
            // Rocks up to 3 degrees either way for 0.35 s, after which the rotation is reset to
            // upright.
            transform.localRotation = Quaternion.Euler(0, 0, Mathf.Sin(t * 60) * 3);
            yield return null;
        }
        transform.localRotation = Quaternion.identity;
    }
}
