/*
 * Letterboxes the camera into a centred column no wider than proporcaoMaxima and rechecks whenever
 * the screen size changes. It sizes the black side strips to the leftover margins and shows them
 * only when the column is narrower than the screen.
 */
using UnityEngine;

/// <summary>
/// Mantém a área de jogo na proporção de um aparelho em pé.
///
/// Tablet e desktop são mais largos: nesses, a câmera desenha uma coluna no
/// meio e as laterais ficam pretas de verdade (limpeza da câmera). No celular
/// (Q20, 21:9) nada muda, porque a proporção já é a do jogo.
///
/// O próprio script cuida de ligar as laterais, e só no aparelho largo: no
/// celular elas nem aparecem.
/// </summary>
[RequireComponent(typeof(Camera))]
public class AjusteTela : MonoBehaviour
{
    [Tooltip("Largura / altura máxima da área de jogo.")]
    public float proporcaoMaxima = 0.62f;   // 3/5 é 0.60; Q20 é 0.43; 21:9 é 0.38

    public Canvas canvasLaterais;
    public RectTransform esquerda;
    public RectTransform direita;

    private Camera cam;
    private int largura;
    private int altura;

    private void Awake()
    {
        cam = GetComponent<Camera>();
        Ajustar();
    }

    private void Update()
    {
        // Comparing against the last applied size limits the work to frames where the window size
        // or orientation changed.
        if (Screen.width != largura || Screen.height != altura)
        {
            Ajustar();
        }
    }

    private void Ajustar()
    {
        largura = Screen.width;
        altura = Screen.height;

        float proporcaoTela = (float)largura / altura;

        // Example: a 1920 by 1080 screen gives 1.778, which is above 0.62, so fatorX = 0.62 /
        // 1.778 ≈ 0.349 and each margin is about 0.326. A 1080 by 2400 screen gives 0.45, so
        // fatorX stays 1 and the margins are 0.
        float fatorX = proporcaoTela > proporcaoMaxima
            ? proporcaoMaxima / proporcaoTela
            : 1f;

        float margem = (1f - fatorX) / 2f;

        cam.rect = new Rect(margem, 0f, fatorX, 1f);

        if (canvasLaterais == null)
        {
            return;
        }

        // The small threshold keeps rounding noise from turning the strips on when the column
        // already fills the screen.
        bool largo = margem > 0.001f;
        canvasLaterais.gameObject.SetActive(largo);

        // Each strip is anchored to exactly its margin and its offsets are zeroed below, so it
        // covers the area outside the camera rect without gaps.
        esquerda.anchorMin = Vector2.zero;
        esquerda.anchorMax = new Vector2(margem, 1f);

        direita.anchorMin = new Vector2(1f - margem, 0f);
        direita.anchorMax = Vector2.one;

        foreach (RectTransform faixa in new[] { esquerda, direita })
        {
            faixa.offsetMin = Vector2.zero;
            faixa.offsetMax = Vector2.zero;
        }
    }
}
