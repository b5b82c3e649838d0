/*
 * Drives menu navigation from Controles' directions and confirm button instead of the
 * EventSystem's own navigation. Holding a direction moves the selection one step every 0.22 s to
 * the best-aligned reachable item, confirm submits the selected item, and the selected item pulses
 * in scale. Reachability is tested by a UI raycast at each item's center, so items covered by
 * another panel are skipped. The static Preferido, set by screens such as the map, is picked first
 * when nothing is selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Deixa menus, letreiros de clique e recompensas navegáveis com D-pad e analógico
/// (eixos e setas), sem depender do cursor.
/// Mantém um item sempre selecionado e move a seleção conforme a direção pressionada.
/// </summary>
public class NavegacaoUI : MonoBehaviour
{
    const float Repeticao = 0.22f;               // Pausa entre passos com o botão segurado
    /// <summary>
    /// A shared buffer reused by every EstaNaFrente raycast; it is cleared before each use.
    /// </summary>
    static readonly List<RaycastResult> resultados = new List<RaycastResult>();

    // Primeiro item a receber a seleção (ex.: Jogar no menu, Preciso de uma chance nas recompensas)
    public static Selectable Preferido;

    /// <summary>
    /// Seconds until the next repeated step. It counts unscaled time, so navigation also works with
    /// timeScale at 0.
    /// </summary>
    float espera;
    Vector3 escalaOriginal;                      // Escala do item antes do destaque (animado)
    GameObject destacado;                        // Item com o destaque do D-pad ligado
    GameControl jogo;

    void Start()
    {
        GameObject jogoObjeto = GameObject.FindGameObjectWithTag("GameController");
        // Scenes without a GameController-tagged object leave jogo null, and the gameplay check
        // below is then skipped.
        jogo = jogoObjeto != null ? jogoObjeto.GetComponent<GameControl>() : null;
    }

    void Update()
    {
        EventSystem eventos = EventSystem.current;
        if (eventos == null) return;

        // O próprio Standalone Input Module navega com setas e eixos; em paralelo geraria
        // um segundo passo por toque. A navegação é feita só aqui.
        eventos.sendNavigationEvents = false;

        // Durante a partida, fora do menu, nenhum item fica selecionado nem destacado
        if (jogo != null && !jogo.cenaMenu && jogo.Estado_Game())
        {
            GameObject jogoAtual = eventos.currentSelectedGameObject;
            if (jogoAtual != null && Utilizavel(jogoAtual.GetComponent<Selectable>()))
                eventos.SetSelectedGameObject(null);

            Destacar(null);
            return;
        }

        // Um toque ou clique desfaz a seleção, salvo com o campo de nome em edição
        if (Input.GetMouseButtonDown(0) && !EscrevendoTexto(eventos))
            eventos.SetSelectedGameObject(null);

        // Digitando o nome: nada navega nem ganha destaque
        if (EscrevendoTexto(eventos))
        {
            Destacar(null);
            return;
        }

        float horizontal = Controles.Horizontal();
        float vertical = Controles.Vertical();

        // Soltando a direção, a espera é zerada: o próximo passo sai na hora
        espera -= Time.unscaledDeltaTime;
        if (horizontal == 0 && vertical == 0) espera = 0;

        GameObject atual = eventos.currentSelectedGameObject;
        // ativo is false when the selected item was hidden, disabled, made non-interactable or is
        // a carousel arrow, so the next input falls back to Primeiro.
        bool ativo = atual != null && atual.activeInHierarchy
            && Utilizavel(atual.GetComponent<Selectable>());

        if ((horizontal != 0 || vertical != 0) && espera <= 0)
        {
            // Example: holding right for one second gives steps at about 0, 0.22, 0.44, 0.66 and
            // 0.88 s.
            espera = Repeticao;

            if (!ativo)
                eventos.SetSelectedGameObject(Primeiro());
            else
                Mover(eventos, atual.GetComponent<Selectable>(), horizontal, vertical);
        }
        else if (Controles.ApertouConfirmar())
        {
            // Sem item ativo, confirmar seleciona o primeiro; sendo ele o preferido, já o aciona
            if (!ativo)
            {
                atual = Primeiro();
                // Example: if Preferido is a reachable Jogar button, one press both selects and
                // submits it. If another item or nothing is chosen, this press only selects.
                if (atual == null || Preferido == null || atual != Preferido.gameObject)
                {
                    eventos.SetSelectedGameObject(atual);
                    return;
                }
            }
            // Sends a submit event, which a Button handles as a click.
            ExecuteEvents.Execute(atual, new BaseEventData(eventos), ExecuteEvents.submitHandler);
        }

        // Destaca o item selecionado, se estiver ativo
        atual = eventos.currentSelectedGameObject;
        // Runs every frame so the pulse keeps animating and a deselected item gets its scale back.
        Destacar(atual != null && atual.activeInHierarchy ? atual : null);
    }

    // O campo de texto mantém o foco enquanto o teclado está aberto
    static bool EscrevendoTexto(EventSystem eventos)
    {
        GameObject atual = eventos.currentSelectedGameObject;
        InputField campo = atual != null ? atual.GetComponent<InputField>() : null;
        return campo != null && campo.isFocused;
    }

    static void Mover(EventSystem eventos, Selectable de, float x, float y)
    {
        // The dominant axis wins; when both magnitudes are equal, the vertical axis is used.
        Vector3 direcao = Mathf.Abs(x) > Mathf.Abs(y)
            ? Vector3.right * Mathf.Sign(x)
            : Vector3.up * Mathf.Sign(y);

        Vector3 origem = de.transform.position;
        Selectable melhor = null;
        float melhorPeso = 0;

        // Peso = distância na direção pressionada + desalinhamento perpendicular (em dobro),
        // assim o item escolhido é o mais alinhado entre os à frente
        foreach (Selectable candidato in Selectable.allSelectablesArray)
        {
            if (candidato == de || !Utilizavel(candidato) || !EstaNaFrente(candidato)) continue;

            Vector3 deslocamento = candidato.transform.position - origem;
            float naDirecao = Vector3.Dot(deslocamento, direcao);
            // Requires at least 0.05 units forward, so items level with the origin or behind it
            // are never picked.
            if (naDirecao < 0.05f) continue;

            float desalinhado = (deslocamento - direcao * naDirecao).magnitude;
            // Example: an item 100 ahead and 30 off weighs 160, while one 150 ahead and 0 off
            // weighs 150, so the aligned, farther item wins.
            float peso = naDirecao + desalinhado * 2;

            if (melhor == null || peso < melhorPeso)
            {
                melhorPeso = peso;
                melhor = candidato;
            }
        }

        // With no candidate ahead, the selection stays where it was.
        if (melhor != null) eventos.SetSelectedGameObject(melhor.gameObject);
    }

    static GameObject Primeiro()
    {
        // O item preferido vem antes; sem ele, vale o maior item acessível
        if (Utilizavel(Preferido) && EstaNaFrente(Preferido)) return Preferido.gameObject;

        Selectable escolhido = null;
        float maior = 0;

        foreach (Selectable candidato in Selectable.allSelectablesArray)
        {
            if (!Utilizavel(candidato) || !EstaNaFrente(candidato)) continue;

            Rect area = ((RectTransform)candidato.transform).rect;
            float tamanho = area.width * area.height;
            // Area uses the local rect size and ignores scale. Ties keep the first item found, and
            // zero-area items are never chosen.
            if (tamanho > maior)
            {
                maior = tamanho;
                escolhido = candidato;
            }
        }

        // Returns null when no usable item is reachable, and callers then select nothing.
        return escolhido != null ? escolhido.gameObject : null;
    }

    static bool Utilizavel(Selectable item)
    {
        // Botões direcionais deslizam o carrossel: nunca recebem a seleção da navegação.
        return item != null && item.IsInteractable() && item.isActiveAndEnabled
            && !(item is ApertaBotaoD) && !(item is ApertaBotaoE);
    }

    // Um item só é acessível se for o da frente num toque no centro dele.
    static bool EstaNaFrente(Selectable item)
    {
        Canvas raiz = item.GetComponentInParent<Canvas>();
        // A null camera, as on overlay canvases, makes WorldToScreenPoint treat world coordinates
        // as screen pixels.
        Camera camera = raiz != null ? raiz.worldCamera : null;

        RectTransform area = (RectTransform)item.transform;
        Vector2 centro = RectTransformUtility.WorldToScreenPoint(camera,
            area.TransformPoint(area.rect.center));

        PointerEventData toque = new PointerEventData(EventSystem.current) { position = centro };
        resultados.Clear();
        // RaycastAll sorts hits front first, so resultados[0] is the topmost graphic at the
        // center.
        EventSystem.current.RaycastAll(toque, resultados);

        // Sem nada na posição, só conta como acessível o item fora da tela
        if (resultados.Count == 0)
            return centro.x < 0 || centro.y < 0 || centro.x > Screen.width || centro.y > Screen.height;

        // A hit on a child, such as a button's label, counts as a hit on the item itself.
        return resultados[0].gameObject.transform.IsChildOf(item.transform);
    }

    // Destaque vivo: o item da vez respira em escala. Só um por vez, e a escala
    // original é guardada e restaurada quando ele perde o destaque.
    void Destacar(GameObject novo)
    {
        // The previous item gets its stored scale back before the new item's scale is saved, so
        // only one item is ever enlarged.
        if (novo != destacado)
        {
            if (destacado != null) destacado.transform.localScale = escalaOriginal;
            destacado = novo;
            if (destacado != null) escalaOriginal = destacado.transform.localScale;
        }

        if (destacado != null)
            destacado.transform.localScale = escalaOriginal * (1.08f + 0.05f * Mathf.Sin(Time.unscaledTime * 6));
    }
}
