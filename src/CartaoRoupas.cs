/*
 * Shows one pilot's costume card. The portrait and highlighted thumbnail follow the costume saved
 * in GuardaRoupa, and the festive thumbnail stays dimmed and padlocked until GuardaRoupa reports
 * it unlocked. The button handlers try to put on a costume and then refresh the card.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// O cartão dos uniformes no cais.
///
/// O festivo nasce trancado: para vestir tem que vencer a fase Halloween, e aí
/// a escolha fica salva.
/// </summary>
public class CartaoRoupas : MonoBehaviour
{
    /// <summary>
    /// Selects which pilot's saved costume this card reads and writes.
    /// </summary>
    public int piloto;

    public Image retrato;
    public Sprite[] retratos;             // normal, festivo
    public Image[] molduras;              // as duas miniaturas, na mesma ordem
    public Image[] miniaturas;            // para escurecer a do festivo trancado

    public GameObject cadeado;
    public Text aviso;

    // Sempre recalculado aqui, para nunca aparecer a roupa da tela anterior.
    private void OnEnable()
    {
        Atualizar();
    }

    // Listado nos botões das miniaturas.
    public void VestirNormal()
    {
        Vestir(Roupa.Normal);
    }

    public void VestirHalloween()
    {
        Vestir(Roupa.Halloween);
    }

    private void Vestir(Roupa roupa)
    {
        // A locked costume leaves the saved choice unchanged and only shows the localized warning,
        // which stays until the next refresh replaces it.
        if (!GuardaRoupa.Liberada(roupa))
        {
            aviso.text = Idioma.T("VENÇA A FASE HALLOWEEN");
            return;
        }

        GuardaRoupa.Escolher(piloto, roupa);
        Atualizar();
    }

    private void Atualizar()
    {
        Roupa roupa = GuardaRoupa.Escolhida(piloto);
        bool liberada = GuardaRoupa.Liberada(Roupa.Halloween);

        // retratos, molduras and miniaturas are indexed by the Roupa value, so their order must
        // match the enum; miniaturas[1] is the festive one.
        retrato.sprite = retratos[(int)roupa];

        for (int i = 0; i < molduras.Length; i++)
        {
            molduras[i].color = i == (int)roupa ? escolhida : livre;
        }

        miniaturas[1].color = liberada ? Color.white : new Color(0.3f, 0.2f, 0.4f, 1f);
        cadeado.SetActive(!liberada);

        // Every refresh restores the card heading, which clears any earlier warning.
        aviso.text = Idioma.T("GUARDA-ROUPA");
    }

    // FFD91A e 4B1A6E.
    private static readonly Color escolhida = new Color32(255, 217, 26, 255);
    private static readonly Color livre = new Color32(0x4B, 0x1A, 0x6E, 255);  // #4B1A6E
}
